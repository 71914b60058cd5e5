/*
 * Forwards messages to Unity's Debug.Log, LogError and LogWarning, with or without a context
 * object, but only while the shared static isDebug flag is true.
 */
using UnityEngine;

public class Debugger
{
	/// <summary>
	/// Starts true; setting it false anywhere silences all six methods at once.
	/// </summary>
	public static bool isDebug = true;

	public static void Log (object message)
	{
		if (isDebug) {
			Debug.Log (message);
		}
	}
	/// <summary>
	/// Object resolves to UnityEngine.Object, which Unity uses to link the message to that object.
	/// </summary>
	public static void Log (object message, Object context)
	{
		if (isDebug) {
			Debug.Log (message, context);
		}
	}
	public static void LogError (object message)
	{
		if (isDebug) {
			Debug.LogError (message);
		}
	}
	public static void LogError (object message, Object context)
	{
		if (isDebug) {
			Debug.LogError (message, context);
		}
	}
	public static void LogWarning (object message)
	{
		if (isDebug) {
			Debug.LogWarning (message);
		}
	}
	public static void LogWarning (object message, Object context)
	{
		if (isDebug) {
			Debug.LogWarning (message, context);
		}
	}
}

/*
 * A singleton that survives scene loads and, once started, draws a zero-sized GUI button
 * off-screen on every GUI pass.
 */
using UnityEngine;

public class DebugInstance : Singleton<DebugInstance>
{
	private bool isDebug;
	
	/// <summary>
	/// Hides the base Instance and casts the shared mInstance to this type.
	/// </summary>
	public new static DebugInstance Instance 
	{
		get 
		{
		    return (DebugInstance)mInstance;
		}
		
		set
		{
			mInstance = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
		isDebug = true;
	}
	
	void OnGUI()
	{
		if(!isDebug) return;
		
		GUI.Button(new Rect(-100,-10,0,0), "");
	}
}

/*
 * Forwards calls from Unity C# to Java code in the Android player. Most methods get the current
 * activity from UnityPlayer and call a named method on it. The PNG helpers instead create a Java
 * FileUtil object and call its static methods. Each call creates its Java proxies inside using
 * blocks and disposes them there, so no state carries over between calls. Only the file helpers
 * and EndGame catch exceptions; Login, logout, the share methods and Quit let failures reach the
 * caller.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds no fields, so every member is static and the public constructor has nothing to set up.
/// </summary>
public class AndroidUtil {

	public AndroidUtil ()
	{
	}
	
	public static void Login()
	{
		// Calls public methods on the current Unity Android activity; these only work in an
		// Android player.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			// Reads the static currentActivity field, which returns the running activity for each
			// call.
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
			{
				jo.Call("login");
            }
        }
	}
    
   public static void logout()
    {
        using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The activity passes itself as the argument.
                jo.Call("logout", jo);
            }
        }
    }

	/// <summary>
	/// This overload passes a file path; the overload below passes raw image bytes plus a target
	/// path to a Java method of the same name.
	/// </summary>
	public static void GifConvertPng(string filePath){
		try
		{
			// Exceptions are caught and logged, so a failed conversion is silent to the caller.
			using (AndroidJavaObject fileUtil = new AndroidJavaObject("com.lanvevan.zumalocal.FileUtil"))
			{
				fileUtil.CallStatic("gifConvertPng", filePath);
			}
		}catch(Exception e)
		{
			// Only the stack trace is logged, not the exception message.
			Debugger.Log("gifConvertPng has exception: " + e.StackTrace);
		}
	}

    public static void GifConvertPng(byte[] dataArray, string savePath)
    {
        try
        {
            using (AndroidJavaObject fileUtil = new AndroidJavaObject("com.lanvevan.zumalocal.FileUtil"))
            {
                // The Java method is chosen by argument types, here a byte array and a string; if
                // none matches, the exception is caught below.
                fileUtil.CallStatic("gifConvertPng", dataArray,savePath);
            }
        }
        catch (Exception e)
        {
            Debugger.Log("gifConvertPng has exception: " + e.StackTrace);
        }
    }

    /// <summary>
    /// Both byte arrays are passed to Java as byte arrays; their contents are not checked here.
    /// </summary>
    public static void shareToWXFriendCircle(byte[] image, byte[] thumbImage)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The first argument picks the share target: 1 here, 0 in shareToWXFriend.
                jo.Call("wxShare", 1,image,thumbImage);
            }
        }
    }


	public static void shareToWXFriend(byte[] image, byte[] thumbImage)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
			{
                jo.Call("wxShare", 0, image, thumbImage);
			}
		}
	}

    public static void compressPng(string filePath, int width, int height)
    {
        try
        {
            // Uses a different Java package from the conversion helpers.
            using (AndroidJavaObject fileUtil = new AndroidJavaObject("com.lanvevan.zuma.FileUtil"))
            {
                // Width and height reach Java as ints.
                fileUtil.CallStatic("compressPng", filePath,width,height);
            }
        }
        catch (Exception e)
        {
            Debugger.Log("gifConvertPng has exception: " + e.StackTrace);
        }
    }
	
	public static void Quit()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("quit");
            }
        }
    
    }

	/// <summary>
	/// Reports the finished level to the activity; failures are only logged.
	/// </summary>
	public static void EndGame(int level){
		try
		{
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
                {
                    jo.Call("endGame", level);
                }
            }
		}catch(Exception e)
		{
			// Logs only the message, through Unity's Debug rather than Debugger.
			Debug.Log(e.Message);
		}
	}
	
}

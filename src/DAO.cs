/*
 * Builds Unity WWW requests: a URL alone gives a GET, while a form or a string dictionary gives a
 * POST. Dictionary entries are copied into a UTF-8 form and sent through the form overload.
 * Exceptions thrown while building a request are logged, and null is returned.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Instance setter replaces the shared singleton for every caller.
/// </summary>
public class DAO : Singleton<DAO>
{

    public static DAO Instance
    {
        get { return (DAO)mInstance; }
        set { mInstance = value; }
    }

    //打开URL地址
    public WWW OpenURL(string url)
    {
        WWW www = null;
        try
        {
            www = new WWW(url);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
        // Stays null when the constructor threw, so callers must check for null.
        return www;
    }

    //打开URL地址 - POST方式
    public WWW OpenURL(string url, Dictionary<string, string> paramDic)
    {
        WWWForm form = new WWWForm();
        // paramDic must not be null, because this loop runs outside any try block.
        foreach (KeyValuePair<string, string> entry in paramDic)
        {
            form.AddField(entry.Key, entry.Value, System.Text.Encoding.UTF8);
        }
        return OpenURL(url, form);
    }


    //打开URL地址 - POST方式
    public WWW OpenURL(string url, WWWForm form)
    {
        WWW www = null;
        try
        {
            www = new WWW(url, form);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }
        return www;
    }

}

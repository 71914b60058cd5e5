/*
 * Receives platform login results as JSON strings. LoginMessage copies the five credential fields
 * into the Player singleton, saves them to PlayerPrefs and clears LevelMgr's logoutEnter flag. Any
 * parse or lookup failure is caught and shown through the dialog.
 */
using UnityEngine;
using System;
using MiniJSON;
using System.Collections.Generic;

public class TencentAndroidReceiver : MonoBehaviour
{
    public LoginServer loginServer;

    public Dialog dialog;

    /// <summary>
    /// Keeps the raw message followed by one "key: value" line per JSON entry.
    /// </summary>
    private String returnStr = String.Empty;

    void Start()
    {	
       
        Debugger.Log("CameraScript start");

        Debugger.Log("CameraScript end");

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void LoginMessage(String str)
    {
        try
        {
            this.returnStr = str;
            Debugger.Log("starzuma: " + str);
            // Json.Deserialize returns null for invalid JSON, so the foreach below throws and
            // control goes to the catch.
            var _str = Json.Deserialize(str) as Dictionary<string, object>;
            foreach(KeyValuePair<string, object> kv in _str)
            {
                returnStr += kv.Key + ": " + kv.Value.ToString() + "\n";
            }
            Player player=  Player.Instance;
            // A missing key or a non-string value throws here or below. Fields assigned before the
            // failing key keep their new values.
            player.PlatformId = (string)_str["openid"];
            player.AccessToken = (string)_str["access_token"];
            player.PayToken = (string)_str["pay_token"];
            player.Pf = (string)_str["pf"];
            player.PfKey = (string)_str["pfkey"];

            // Marks the credentials as freshly received rather than restored from PlayerPrefs.
            player.IsCache = false;

            PlayerPrefs.SetString("openid", Player.Instance.PlatformId);
            PlayerPrefs.SetString("access_token", Player.Instance.AccessToken);
            PlayerPrefs.SetString("pay_token", Player.Instance.PayToken);
            PlayerPrefs.SetString("pf", Player.Instance.Pf);
            PlayerPrefs.SetString("pfkey", Player.Instance.PfKey);
            LevelMgr.Instance.logoutEnter = false;

        }
        catch(Exception)
        {
            // Every exception ends here, so the PlayerPrefs writes happen only when all five keys
            // were read.
            dialog.Open("QQ 拉取信息失败，请重试", null);
        }   
    }
    private void CancelMessage(String str)
    {
    }
}

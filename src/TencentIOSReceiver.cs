/*
 * Receives login callbacks as plain strings. DidLogin splits "token,openid" into the Player
 * singleton and PlayerPrefs, and UserInfoResponse logs each colon-separated part. Cancel is only
 * logged, and the remaining callbacks do nothing.
 */
using UnityEngine;

public class TencentIOSReceiver : MonoBehaviour
{
    public LoginServer loginServer;

    void Start()
    {

    }

    private void DidLogin(string pa)
    {
        // For example, "abc,123" sets AccessToken to "abc" and PlatformId to "123". Input with no
        // comma throws IndexOutOfRangeException at values[1], which is not caught.
        string[] values = pa.Split(',');

        Player player = Player.Instance;
        player.PlatformId = values[1];
        player.AccessToken = values[0];

        player.IsCache = false;

        PlayerPrefs.SetString("openid", Player.Instance.PlatformId);
        PlayerPrefs.SetString("access_token", Player.Instance.AccessToken);
        LevelMgr.Instance.logoutEnter = false;
        Debugger.Log("DidLoginAuth");
    }

    private void LoginCancel(string pa)
    {
        Debugger.Log("LoginCancel");
    }

    private void LoginFail(string pa)
    {
        
    }

    private void NotNetWork(string pa)
    {
    }

    private void UserInfoResponse(string message)
    {
        // For example, "a:b:c" logs three lines.
        string[] strs = message.Split(':');

        for (int i = 0; i < strs.Length; i++)
        {
            Debug.Log(strs[i]);
        }
    }
    private void UserInfoResponseFail(string pa)
    {
    }
}

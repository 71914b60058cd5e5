using UnityEngine;

/// <summary>
/// The root object "PlatformLogin": Login asks the platform's SDK to sign in. The SDK answers
/// through UnitySendMessage to this object, where the platform's receiver takes the reply.
/// </summary>
public class PlatformLogin : MonoBehaviour
{
    public void Login()
    {
        AndroidUtil.Login();
    }
}

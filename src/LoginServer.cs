using UnityEngine;

/// <summary>
/// The login server's component, which the platform's login receivers are wired to.
/// </summary>
public class LoginServer : MonoBehaviour
{
}

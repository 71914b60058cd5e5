/*
 * Forwards the button's Login call to the PlatformLogin component on the root object
 * "/PlatformLogin", which is looked up once in Start.
 */
using UnityEngine;

public class PlatformButton : MonoBehaviour
{
	private GameObject platformLoginObj;

	void Start () {
		platformLoginObj = GameObject.Find("/PlatformLogin");
	}
	
	void Update () {
	}

    public void Login()
    {
        platformLoginObj.GetComponent<PlatformLogin>().Login();
    }
}

using UnityEngine;

public class SettingModuleScript : BaseModuleScript {
	private Vector3 initPosition;

	public AudioSource audioSource;
	public GameObject topObj;
	
	// Use this for initialization
	void Start () {
		initPosition = transform.localPosition;
		// Hidden at start. Open moves it to the local origin each time, whatever its scene
		// position.
		gameObject.SetActive(false);
	}
	
	public override void Open(){
		gameObject.SetActive(true);
		transform.localPosition = Vector3.zero;
	}
	
	public override void Close(){
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

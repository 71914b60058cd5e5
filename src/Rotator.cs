using UnityEngine;

public class Rotator : MonoBehaviour 
{
	public Transform t;
	public float speed = 20;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns t about its local z axis at speed degrees per second.
		t.Rotate(Vector3.forward, Time.deltaTime*speed);
	}
}

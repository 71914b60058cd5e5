/*
 * Tilt parallax: each frame the device's x acceleration, times 20 and clamped to ±20, sets the
 * star sprite's local x, and the background gets the opposite value.
 */
using UnityEngine;

public class UIMotionMover : MonoBehaviour {
	public GameObject starSpr;
	public GameObject backGroundSpr;
	
	Vector3 oriStar;
	Vector3 oribackGround;
	
	float detalX;
	// Use this for initialization
	void Start () {
		detalX = 0.0f;
		oriStar = starSpr.transform.position;
		oribackGround = backGroundSpr.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		detalX = Input.acceleration.x * 20;
		
		// For example, an acceleration of 0.5 gives 10, which places the star at x 10 and the
		// background at -10.
		detalX = Mathf.Clamp(detalX, -20, 20);
		
		
		Vector3 n1 = starSpr.transform.localPosition;
		n1.x = detalX;
		starSpr.transform.localPosition = n1;
			
		n1 = backGroundSpr.transform.localPosition;
		n1.x = -detalX;
		backGroundSpr.transform.localPosition = n1;
	}
}

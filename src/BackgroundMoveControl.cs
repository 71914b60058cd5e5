/*
 * Scrolls the sky decorations every frame while the game state is START or RUN. Four clouds drift
 * left or right at their own speeds, and the sun drifts right. Each object jumps back to the
 * opposite side once it passes a fixed x bound, so the motion loops without end.
 */
using UnityEngine;

public class BackgroundMoveControl : MonoBehaviour {
	public GameObject foreCloud11;
	public GameObject foreCloud12;
	public GameObject foreCloud21;
	public GameObject foreCloud22;
	public GameObject foreCloud31;
	public GameObject foreCloud32;
	public GameObject cloud1;
	public GameObject cloud2;
	public GameObject cloud3;
	public GameObject cloud4;
	public GameObject sun;
	public float foreCloud1Speed;
	public float foreCloud2Speed;
	public float foreCloud3Speed;
	public float cloud1Speed;
	public float cloud2Speed;
	public float cloud3Speed;
	public float cloud4Speed;
	public float stone1Speed;
	public float stone2Speed;
	public float stone3Speed;
	public float stone1RotateSpeed;
	public float stone2RotateSpeed;
	public float stone3RotateSpeed;
	public float sunSpeed;
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Each step is speed times Time.deltaTime, so the motion does not depend on frame rate. In
		// any other state the objects stay frozen where they are.
		if(GameStateController.Instance.GetGameState() == GameState.START || GameStateController.Instance.GetGameState() == GameState.RUN)
		{
			// Translate moves along each object's own axes by default, but the wrap checks below
			// test world x. The two agree only while the objects are not rotated.
			cloud1.transform.Translate(Vector3.left*Time.deltaTime*cloud1Speed);
			cloud2.transform.Translate(Vector3.right*Time.deltaTime*cloud2Speed);
			cloud3.transform.Translate(Vector3.right*Time.deltaTime*cloud3Speed);
			cloud4.transform.Translate(Vector3.left*Time.deltaTime*cloud4Speed);
			sun.transform.Translate(Vector3.right*Time.deltaTime*sunSpeed);
			// cloud1 moves left and wraps once it is past -639.8, reappearing at x = 400 with y
			// and z kept. cloud2 and cloud3 wrap from beyond 400 back to -400, and cloud4 from
			// below -400 to 400.
			if(cloud1.transform.position.x < -639.8f)
			{
				cloud1.transform.position = new Vector3(400f,cloud1.transform.position.y,cloud1.transform.position.z);
			}
			if(cloud2.transform.position.x > 400)
			{
				cloud2.transform.position = new Vector3(-400f,cloud2.transform.position.y,cloud2.transform.position.z);
			}
			if(cloud3.transform.position.x > 400)
			{
				cloud3.transform.position = new Vector3(-400f,cloud3.transform.position.y,cloud3.transform.position.z);
			}
			if(cloud4.transform.position.x < -400)
			{
				cloud4.transform.position = new Vector3(400f,cloud4.transform.position.y,cloud4.transform.position.z);
			}
			// The sun uses a wider span, wrapping from beyond 550 back to -550.
			if(sun.transform.position.x > 550)
			{
				sun.transform.position = new Vector3(-550,sun.transform.position.y,sun.transform.position.z);
			}
		}
	}
}

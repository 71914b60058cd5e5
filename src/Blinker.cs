using UnityEngine;

/// <summary>
/// Fades the sprite's alpha between 0 and 1 and back, taking about half a second each way.
/// </summary>
public class Blinker : MonoBehaviour
{
	public UISprite spr;
	float alpha;
	bool isAdd = true;
	// Use this for initialization
	void Start () {
		alpha = 0f;
		isAdd = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isAdd)
		{
			if(alpha < 1f)
			{
				// Alpha may overshoot 1 by one frame's step before the next frame clamps it.
				alpha += Time.deltaTime*2;
			}
			else
			{
				alpha = 1f;
				isAdd = false;
			}
		}
		else
		{
			if(alpha>0f)
			{
				alpha -= Time.deltaTime*2;
			}
			else
			{
				alpha = 0f;
				isAdd = true;
			}
		}
		spr.alpha = alpha;
	}
}

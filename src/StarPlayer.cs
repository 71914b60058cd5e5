/*
 * Each time the star is enabled, it plays its scale tween and broadcasts "StarFull"; Punch adds a
 * one-second scale punch.
 */
using UnityEngine;

public class StarPlayer : MonoBehaviour {
	public TweenScale myScale;

	void OnEnable ()
	{
		myScale.Play ();
		try {
			Messenger.Broadcast("StarFull");
		}catch {
		}
	}

	public void Punch ()
	{
		iTween.PunchScale(gameObject,iTween.Hash("amount",new Vector3(0.5f,0.5f,0.1f),"time",1f));
	}
}

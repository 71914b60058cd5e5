/*
 * Init starts the overlay particle system; nothing else runs on its own.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour {
	public ParticleSystem overPar;

	void Start () {
	
	}

	public void Init ()
	{
		overPar.Play();
	}
}

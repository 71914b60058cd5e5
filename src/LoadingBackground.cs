/*
 * Makes one world unit one pixel by setting the orthographic size to half the screen height.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingBackground : MonoBehaviour {
	public Camera camera;
	void Start () {
		camera.orthographicSize = Screen.height/2;
	}
	void Update () {
		
	}
}

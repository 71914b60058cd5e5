/*
 * Shows and hides overlay children under a camera object through static calls. Start fills a
 * static reference to the component on the object named "MaskCamera" and hides its three children.
 * Each Show call turns on the background, plus either the round or the square mask moved to the
 * given point. DisMask turns all three off.
 */
using UnityEngine;

public class MaskCamera : MonoBehaviour {

    private static MaskCamera mMaskCamera;

    private GameObject mMask;
    private GameObject mSquarMask;
    private GameObject mBackground;

	// Use this for initialization
	void Start () {
        // The static methods reach the children through this reference, so they only work after
        // this Start has run and an object with that name exists.
        mMaskCamera = GameObject.Find("MaskCamera").GetComponent<MaskCamera>();
        mMask = transform.Find("mask").gameObject;
        mSquarMask = transform.Find("squarMask").gameObject;
        mBackground = transform.Find("Background").gameObject;
        mBackground.SetActive(false);
        mMask.SetActive(false);
        mSquarMask.SetActive(false);
	}

    public static void ShowMaskAt(Vector3 pos)
    {
        mMaskCamera.mBackground.SetActive(true);
        mMaskCamera.mMask.SetActive(true);
        mMaskCamera.MaskAt(pos);
    }

    public static void ShowSquarMastAt(Vector3 pos)
    {
        mMaskCamera.mBackground.SetActive(true);
        mMaskCamera.mSquarMask.SetActive(true);
        mMaskCamera.SquarMaskAt(pos);
    }

    public static void ShowMask()
    {
        mMaskCamera.mBackground.SetActive(true);
    }

    public static void DisMask()
    {
        mMaskCamera.mBackground.SetActive(false);
        mMaskCamera.mMask.SetActive(false);
        mMaskCamera.mSquarMask.SetActive(false);
    }

    private void MaskAt(Vector3 pos)
    {
        // Only x and y are taken from pos and the mask keeps its own depth. For example, pos
        // (3,4,0) with the mask at z 5 gives (3,4,5).
        pos.z = mMask.transform.position.z;
        mMask.transform.position = pos;
    }

    private void SquarMaskAt(Vector3 pos)
    {
        pos.z = mSquarMask.transform.position.z;
        mSquarMask.transform.position = pos;
    }

}

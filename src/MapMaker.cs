using UnityEngine;

/// <summary>
/// No behaviour beyond holding level and the static LevelToMake.
/// </summary>
public class MapMaker : MonoBehaviour {

    public int level;

    public static int LevelToMake = 0;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}

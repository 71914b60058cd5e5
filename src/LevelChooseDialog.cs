/*
 * Shows a message dialog by activating its object and setting its label, and when hidden blocks
 * player taps until re-enabling them 0.1 seconds later.
 */
using UnityEngine;

public class LevelChooseDialog : MonoBehaviour {
    public UILabel label;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Open(string str) {
        gameObject.SetActive(true);
        label.text = str;
    }
    void OnDisable() {
        Player.Instance.isCanTap = false;
        Invoke("canTap", 0.1f);
    }
    void canTap() {
        Player.Instance.isCanTap = true;
    }
    public void OK() {
        gameObject.SetActive(false);
    }
    
    
}

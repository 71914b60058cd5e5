/*
 * Singleton holding combo, clear and score counters with their target values. It exposes a typed
 * Instance over the base class's mInstance. The three event methods take bird-clear, score and
 * combo notifications.
 */
using UnityEngine;

public class VictoryController : SingletonDestroyable<VictoryController>
{
	
	float lastTime;
	float startTime=-1;
	
	float limitTime=10000;
	
	int numCombo;
	int numCleared;
	
    /// <summary>
    /// Targets start at 99999, so they are effectively out of reach unless they are changed.
    /// </summary>
    int tarNumCombo= 99999;
    int tarComboKind= 1;
    int tarNumClear = 99999;
    int tarScore = 99999;
	
    int tarKind;
	
	public static VictoryController Instance
    {
        // The cast yields null while mInstance is unset.
        get { return (VictoryController)mInstance; }
        set { mInstance = value; }
    }

	// Use this for initialization
	void Start () {
	
	}

    public void OnBirdCleared(int kind)
    { 
    }

    public void OnScoreChanged(int score)
    {
    }

    public void OnComboChanged(int comboKind)
    {
      
    }
	
	// Update is called once per frame
	void Update () {
	}
	

}

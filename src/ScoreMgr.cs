using UnityEngine;

/// <summary>
/// The level's score, and the gold picked up on a gold stage; a floating label shows the points
/// a clear earns where it happened.
/// </summary>
public class ScoreMgr : SingletonDestroyable<ScoreMgr>
{
    /// <summary>The floating score label; it shows for showTime seconds.</summary>
    public UILabel scoreLabel;
    public float showTime = 0.8f;

    int score;
    int gold;

    public static ScoreMgr Instance
    {
        get { return (ScoreMgr)mInstance; }
        set { mInstance = value; }
    }

    void Start()
    {
        if (scoreLabel != null)
            scoreLabel.gameObject.SetActive(false);
        Messenger.AddListener("GoldCollected", OnGoldCollected);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GoldCollected", OnGoldCollected);
    }

    public void AddScore(int _score)
    {
        score += _score;
        InGameUI.Instance.RefreshScore(score);
    }

    public int GetScore()
    {
        return score;
    }

    public int GetGold()
    {
        return gold;
    }

    void OnGoldCollected()
    {
        gold++;
    }

    /// <summary>Shows "+score" over a world position for a moment.</summary>
    public void ShowScoreAt(Vector3 pos, int _score)
    {
        if (scoreLabel == null)
            return;
        scoreLabel.gameObject.SetActive(true);
        scoreLabel.transform.position = InGameUI.Instance.GetUIPosByPos(pos);
        scoreLabel.text = "+" + _score;
        CancelInvoke("HideScore");
        Invoke("HideScore", showTime);
    }

    void HideScore()
    {
        scoreLabel.gameObject.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// The buy-lives dialog ("/UIRoot/Camera/Panel/CenterAnchor/Shop/BuyLiveDialog"): the player's
/// lives and, while they are not full, the time label (BuyLiveTimeLabel), which counts down and
/// adds the lives that came back; once they are full the "full" note shows instead.
/// </summary>
public class BuyLiveDialog : MonoBehaviour
{
    public UILabel liveLabel;
    public BuyLiveTimeLabel timeLabel;
    public GameObject fullObj;

    public void Open()
    {
        gameObject.SetActive(true);
        Refresh();
        timeLabel.Refresh();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        bool full = Player.Instance.Live >= 30;
        liveLabel.text = Player.Instance.Live.ToString();
        timeLabel.GetComponent<UILabel>().enabled = !full;
        fullObj.SetActive(full);
    }
}

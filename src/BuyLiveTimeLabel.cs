/*
 * Counts down the time until the player's live refills to 30 and credits live earned while time
 * passed. Refresh starts a coroutine that runs once a second. Each run turns the whole cooldown
 * periods since Player.LiveUpdateTime into live, saves the player and refreshes BuyLiveDialog,
 * then shows the time left as hh:mm:ss. Start caches the label and dialog, and Refresh calls it
 * first if it has not run yet.
 */
using UnityEngine;
using System.Collections;
using System;

public class BuyLiveTimeLabel : MonoBehaviour {
    private UILabel timeLabel;
    private BuyLiveDialog buyLiveDialog;
    private bool isInit = false;
	// Use this for initialization
	void Start () {
        if (isInit == false) {
            timeLabel = gameObject.GetComponent<UILabel>();
            buyLiveDialog = GameObject.Find("/UIRoot/Camera/Panel/CenterAnchor/Shop/BuyLiveDialog").GetComponent<BuyLiveDialog>();
            isInit = true;
        }
	}
    void Update() {

    }

    public void Refresh() {
        if (isInit == false) {
            Start();
        }
        if (Player.Instance.Live < 30) {
            StopCoroutine("RefreshBuyLiveTimeLabel");
            StartCoroutine("RefreshBuyLiveTimeLabel");
        }
    }

    IEnumerator RefreshBuyLiveTimeLabel() {
        Player player = Player.Instance;
        if (player.Live < 30) {
            TimeSpan ts = DateTime.Now - player.LiveUpdateTime;
            int minutes = (int)ts.TotalMinutes;
            // Constants.liveCdTime is in seconds, so dividing it by 60 gives minutes per live and
            // any part of a minute is dropped; with a 300-second cooldown and 17 minutes gone,
            // addLive is 17 / 5 = 3.
            int addLive = minutes / (Constants.liveCdTime / 60);
            if (addLive > 0) {
                if (player.Live + addLive > 30) {
                    player.AddLive(30 - player.Live);
                }
                else {
                    player.AddLive(addLive);
                }
                // The timestamp moves forward only by the periods just credited, so leftover time
                // carries over; in the 17-minute example it moves 15 minutes and the 2 spare
                // minutes count toward the next live.
                player.LiveUpdateTime = player.LiveUpdateTime.AddMinutes(addLive * (Constants.liveCdTime / 60));
                player.GetPlayerDao().SaveData(player);
                buyLiveDialog.Refresh();
            }
            if (player.Live < 30) {
                ts = DateTime.Now - player.LiveUpdateTime;
                int second = (int)ts.TotalSeconds;
                int liveDetal = 30 - player.Live;
                // The remaining time is the missing lives times the cooldown, minus the seconds
                // already spent; at 27 live with a 300-second cooldown and 100 seconds gone, this
                // is 3*300-100 = 800, shown as 00:13:20.
                int timeDetal = liveDetal * Constants.liveCdTime - second;
                int hh = timeDetal / (3600);
                int mm = (timeDetal - hh * 3600) / 60;
                int ss = timeDetal - hh * 3600 - mm * 60;
                timeLabel.text = String.Format("{0:00}", hh) + ":" + String.Format("{0:00}", mm) + ":" + String.Format("{0:00}", ss);
            } else {
                buyLiveDialog.Refresh();
            }
            yield return new WaitForSeconds(1);
            // The coroutine starts a fresh copy of itself instead of looping, which is why Refresh
            // stops it by name before starting it again.
            StartCoroutine("RefreshBuyLiveTimeLabel");
        }
        else {
            buyLiveDialog.Refresh();
            // Once live is full, the clock restarts from now and the coroutine chain ends.
            player.LiveUpdateTime = DateTime.Now;
            StopCoroutine("RefreshBuyLiveTimeLabel");
        }
    }
}

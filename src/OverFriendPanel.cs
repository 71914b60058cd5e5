/*
 * Animates the friend ranking swap at game over. SetUp fills both player cards and starts a
 * three-step slide that Update plays. In each step the two cards move in opposite directions, snap
 * to fixed positions and advance the step. Only the own card's local position decides when a step
 * ends, and the rank sprite appears once the last step finishes.
 */
using UnityEngine;

public class OverFriendPanel : MonoBehaviour {

    public OverPlayer ownPlayer;
    public OverPlayer otherPlayer;

    public UISprite rankText;

    private int step;
    private float speed = 0.5f;

    void Start()
    {
        // Step -1 matches no case in Update, so nothing moves until SetUp sets step to 0.
        step = -1;
    }

    /// <summary>
    /// 构建面板
    /// </summary>
    public void SetUp(string name, int score, int rank, string playerId)
    {
        rankText.gameObject.SetActive(false);
        step = 0;
        speed = 1.2f;
        // The own card shows rank - 1, one place above the friend's rank, so rank 4 gives 3 for
        // the own card and 4 for the friend.
        ownPlayer.SetUp(Player.Instance.Name, 
            ScoreMgr.Instance.GetScore().ToString(), (rank - 1).ToString(), Player.Instance.PlayerId);

        otherPlayer.SetUp(name, score.ToString(), rank.ToString(), playerId);

    }

    /// <summary>
    /// 退出
    /// </summary>
    public void OnMenuButton()
    {
        InGameUI.Instance.OnMenuButton();
    }

    void Update()
    {
        switch (step)
        {
            case 0:
                this.ownPlayer.transform.Translate(
                    Time.deltaTime * this.speed * Vector3.right);
                this.otherPlayer.transform.Translate(
                    Time.deltaTime * -this.speed * Vector3.right);

                // Once the own card passes x = 50, both cards are snapped, the own card to 50 and
                // the other to -50, which removes any overshoot from the last frame.
                if (this.ownPlayer.transform.localPosition.x > 50)
                {
                    Vector3 pos = this.ownPlayer.transform.localPosition;
                    pos.x = 50;
                    this.ownPlayer.transform.localPosition = pos;

                    pos = this.otherPlayer.transform.localPosition;
                    pos.x = -50;
                    this.otherPlayer.transform.localPosition = pos;

                    step++;
                }
                break;
            case 1:
                this.ownPlayer.transform.Translate(
                    Time.deltaTime * this.speed * Vector3.up);
                this.otherPlayer.transform.Translate(
                    Time.deltaTime * -this.speed * Vector3.up);

                // Step 1 moves the cards vertically in opposite directions until the own card
                // passes y = 300; the other card's y is then set to 0.
                if (this.ownPlayer.transform.localPosition.y > 300)
                {
                    Vector3 pos = this.ownPlayer.transform.localPosition;
                    pos.y = 300;
                    this.ownPlayer.transform.localPosition = pos;

                    pos = this.otherPlayer.transform.localPosition;
                    pos.y = -00;
                    this.otherPlayer.transform.localPosition = pos;

                    step++;
                }
                break;
            case 2:
                this.ownPlayer.transform.Translate(
                    Time.deltaTime * -this.speed * Vector3.right);
                this.otherPlayer.transform.Translate(
                    Time.deltaTime * this.speed * Vector3.right);

                // After this snap the step becomes 3, which matches no case, so Update stops
                // moving the cards.
                if (this.ownPlayer.transform.localPosition.x < 0)
                {
                    Vector3 pos = this.ownPlayer.transform.localPosition;
                    pos.x = 0;
                    this.ownPlayer.transform.localPosition = pos;

                    pos = this.otherPlayer.transform.localPosition;
                    pos.x = 0;
                    this.otherPlayer.transform.localPosition = pos;

                    step++;

                    this.rankText.gameObject.SetActive(true);
                }
                break;

        }
    }
}

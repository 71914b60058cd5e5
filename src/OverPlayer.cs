/*
 * Fills one player card in the ranking: the three labels take the given strings, and the head
 * image is loaded into headImgTexture from a file named by playerId under persistentDataPath.
 */
using UnityEngine;

/// <summary>
/// 排名中对战的玩家
/// </summary>
public class OverPlayer : MonoBehaviour {

    public UILabel nameText;
    public UILabel scoreText;
    public UILabel rankText;
    public UITexture headImgTexture;

    /// <summary>
    /// 构造界面
    /// </summary>
    public void SetUp(string name, string score, string rank, string playerId)
    {
        nameText.text = name;
        scoreText.text = score;
        rankText.text = rank;

        string path = Application.persistentDataPath + "/" + playerId;
        LoadImgs.LoadPersistentDataPathImg("head", path, headImgTexture);
    }
}

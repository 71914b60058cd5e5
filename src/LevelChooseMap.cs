using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡地图: the map of the chapter being played (Player.CurChapter). At Start it sets up one
/// LevelButton per stage of the chapter, from the catalogue and the player's records; a tap on a
/// button opens the pre-level panel for its stage, or the dialog when the stage is still locked.
/// </summary>
public class LevelChooseMap : MonoBehaviour
{
    public const string LockedMessage = "请先通过前面的关卡";

    /// <summary>
    /// The level button prefab, copied once per stage.
    /// </summary>
    public GameObject levelButtonPrefab;
    public FighterPreparedPanel preparedPanel;
    public ShieldPlayButton playButton;
    public LevelChooseDialog dialog;
    /// <summary>
    /// Taps reach the map only while it is enabled; the pre-level panel disables it while open.
    /// </summary>
    public FingerGestures gestures;

    void Start()
    {
        Player player = Player.Instance;
        List<Stage> stages = ResourcesMgr.Instance.GetChapterStages(player.CurChapter);
        for (int i = 0; i < stages.Count; i++)
        {
            int stageId = stages[i].StageId;
            GameObject obj = (GameObject)Instantiate(levelButtonPrefab);
            obj.name = "Level" + stageId;
            obj.transform.parent = transform;
            obj.transform.localPosition = new Vector3(120 * (i % 6) - 300, 150 * (i / 6), 0);

            LevelButton button = obj.GetComponent<LevelButton>();
            button.textMesh.text = stageId.ToString();
            button.textMesh.Commit();
            PlayerStage playerStage = player.GetPlayerStage(stageId);
            // The stage after the furthest one reached is the last that can be played.
            string anim = stageId > player.MaxStageId + 1 ? "lock" : "open";
            button.SetUp(anim, playerStage == null ? 0 : playerStage.Star, stageId, stages[i].Type);

            List<EventDelegate> list = new List<EventDelegate>();
            list.Add(new EventDelegate(delegate() { OnLevelTap(stageId); }));
            obj.GetComponent<UIButton>().onClick = list;
        }
    }

    void OnLevelTap(int stageId)
    {
        // The open dialog lies over the map and takes the taps.
        if (!gestures.enabled || !Player.Instance.isCanTap || dialog.gameObject.activeSelf)
        {
            return;
        }
        if (stageId > Player.Instance.MaxStageId + 1)
        {
            dialog.Open(LockedMessage);
            return;
        }
        // Without a life left the panel opens without its play button.
        if (Player.Instance.Live > 0)
        {
            playButton.OpenButton();
        }
        else
        {
            playButton.CloseButton();
        }
        preparedPanel.OpenPreparedPanel(stageId);
    }
}

// The endless stage and the ring-run stage: the level scene with the path changer's background
// (Scene/backGround/pathAnim, QiePingPar, the ring's background) and, for the endless stage, the
// PathChanger on "Scene" (the wave code sends it PathChange) with the ring wave's warning (the
// boss's is in every level scene); for the ring run, RingRunPathChanger and its round panel (RingRunRemindPanel).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The stage type of the ring run (the endless stage's is LevelMgr.EndlessType).</summary>
    public const int RingRunType = 7;

    static void RegisterRing()
    {
        foreach (Dictionary<string, object> stage in Stages())
        {
            int type = System.Convert.ToInt32(stage["type"]);
            if (type == LevelMgr.EndlessType)
                Engine.RegisterScene(stage["stageId"].ToString(), EndlessScene);
            else if (type == RingRunType)
                Engine.RegisterScene(stage["stageId"].ToString(), RingRunScene);
        }
    }

    /// <summary>The path's animation (a clip a path: "-1", "2", "3" the normal ones, "-2" the ring) and the change's particles.</summary>
    static Transform PathBackground()
    {
        Transform back = GameObject.Find("Scene").transform.Find("backGround");
        GameObject path = Child(back, "pathAnim");
        path.AddComponent<tk2dSprite>();
        tk2dSpriteAnimator anim = path.AddComponent<tk2dSpriteAnimator>();
        anim.clips = new[] { "-1", "-2", "2", "3" }.Select(n => new tk2dSpriteAnimationClip { name = n, frames = new[] { "path" + n } }).ToArray();
        Child(back, "QiePingPar").AddComponent<ParticleSystem>().loop = false;
        return back;
    }

    static Transform LevelPanel()
    {
        return GameObject.Find("UIRoot").GetComponentInChildren<InGameUI>().transform.parent;
    }

    static void EndlessScene()
    {
        LevelScene();
        Transform back = PathBackground();
        PathChanger changer = GameObject.Find("Scene").AddComponent<PathChanger>();
        changer.pathAnim = back.Find("pathAnim").GetComponent<tk2dSpriteAnimator>();
        changer.changePathPar = back.Find("QiePingPar").GetComponent<ParticleSystem>();
        changer.reminderPar = Child(back, "reminderPar").AddComponent<ParticleSystem>();
        changer.bgSpr = Child(back, "ringBg").AddComponent<tk2dSprite>();

        Transform panel = LevelPanel();
        SpecialReminder special = Child(panel, "SpecialReminder").AddComponent<SpecialReminder>();
        special.reminderSpr = Sprite(special.transform, "Sprite");
    }

    static void RingRunScene()
    {
        LevelScene();
        PathBackground();
        Place(Child(null, "FreeSkillBornPoint"), 150, -100);
        Child(null, "RingRunPathChanger").AddComponent<RingRunPathChanger>();

        RingRunRemindPanel remind = Child(LevelPanel(), "RingRunRemindPanel").AddComponent<RingRunRemindPanel>();
        GameObject bank = Child(remind.transform, "bank");
        TweenPosition tween = bank.AddComponent<TweenPosition>();
        tween.from = new Vector3(0, 400, 0);
        tween.duration = 0.3f;
        tween.enabled = false;
        Sprite(bank.transform, "roundNum");
        remind.pingJiaSprs = new UISprite[5];
        for (int i = 0; i < 5; i++)
            remind.pingJiaSprs[i] = Place(Sprite(bank.transform, "PingJia" + i).gameObject, -160 + 80 * i, -60).GetComponent<UISprite>();
        Button(remind.transform, "ShieldButton", remind.ClosePanel);
    }
}

// The tutorials' part of each level scene: the shooter's "cannon" a finger can pick, the pay-skill
// buttons' taps, the skill reminder, and on a stage with a tutorial the tutorial (a LevelTutorial
// on "LevelTutorial" with its finger detectors) with what it looks up: the talk panel ("TalkPanel"
// with TalkingPanel, "Talking" with its label, dot and continue button), the places it is put at,
// "uiHand" and the mask ("MaskCamera"). LevelScene adds it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Whether the stage scenes get their tutorials and the skill reminder (the tests of the
    /// level's other parts play the stages without them).</summary>
    public static bool StageTutorials = true;

    /// <summary>The tutorial of each stage: its type, whether it takes the shooter's fingers from the
    /// start, and the pay skill it teaches on the second skill button (0: the button keeps its own).</summary>
    static readonly Dictionary<string, Tutorial> tutorials = new Dictionary<string, Tutorial>
    {
        { "-2", new Tutorial(typeof(LevelTutorial1), true, 0) },
        { "1", new Tutorial(typeof(LevelTutorial1), true, 0) },
        { "2", new Tutorial(typeof(LevelTutorial2), true, 0) },
        { "3", new Tutorial(typeof(LevelTutorial3), true, 0) },
        { "4", new Tutorial(typeof(LevelTutorial4), true, 0) },
        { "5", new Tutorial(typeof(LevelTutorial5), true, 0) },
        { "6", new Tutorial(typeof(LevelTutorial6), false, 2) },
        { "7", new Tutorial(typeof(LevelTutorial7), true, 25) },
        { "17", new Tutorial(typeof(LevelTutorial17), false, 1) },
        { "21", new Tutorial(typeof(LevelTutorial21), false, 21) },
        { "10001", new Tutorial(typeof(LevelTutorial10001), false, 23) },
    };

    class Tutorial
    {
        public readonly Type type;
        public readonly bool takeShootPoint;
        public readonly int paySkill;

        public Tutorial(Type type, bool takeShootPoint, int paySkill)
        {
            this.type = type;
            this.takeShootPoint = takeShootPoint;
            this.paySkill = paySkill;
        }
    }

    static T Tween<T>(GameObject go) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.duration = 0.2f;
        tween.enabled = false;
        return tween;
    }

    static void TutorialsPart(Transform panel, Transform shootPoint)
    {
        BoxCollider cannon = Child(shootPoint, "cannon").AddComponent<BoxCollider>();
        cannon.transform.localPosition = Vector3.zero;
        cannon.size = new Vector3(80f, 80f, 10f);

        InGameUI ui = panel.Find("InGameUI").GetComponent<InGameUI>();
        for (int i = 0; i < ui.skillButton.Length; i++)
        {
            int index = i;
            ui.skillButton[i].gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => ui.OnPaySkillButton(index)));
        }

        if (!StageTutorials)
            return;
        SkillReminderPanel reminder = Child(panel, "SkillReminder").AddComponent<SkillReminderPanel>();
        reminder.gameObject.AddComponent<FingerUpDetector>().enabled = false;
        reminder.gameObject.AddComponent<FingerDownDetector>().enabled = false;
        GameObject bg = Child(reminder.transform, "bg");
        Tween<TweenAlpha>(bg);
        Place(Child(bg.transform, "Pos"), 0, -120);
        Tween<TweenAlpha>(Label(bg.transform, "Label", "").gameObject);
        Tween<TweenAlpha>(Sprite(bg.transform, "Title").gameObject);
        Tween<TweenAlpha>(Child(bg.transform, "Round"));

        Tutorial tutorial;
        if (!tutorials.TryGetValue(Application.loadedLevelName, out tutorial))
            return;
        TalkingPanel talk = Child(panel, "TalkPanel").AddComponent<TalkingPanel>();
        Tween<TweenAlpha>(talk.gameObject);
        talk.talkObj = Child(talk.transform, "Talk");
        talk.talkText = Label(talk.talkObj.transform, "Text", "");
        talk.sprs = Sprite(talk.transform, "Pic");
        talk.picText = Label(talk.sprs.transform, "Text", "");

        GameObject talking = Child(panel, "Talking");
        Label(talking.transform, "Label", "");
        Child(talking.transform, "Dot");
        UIButton next = Button(talking.transform, "ContinueBtn", talk.OnButtonPress);
        Tween<TweenScale>(next.gameObject);
        next.gameObject.SetActive(false);
        Place(Child(panel, "firstPlace"), 0, 200);
        Place(Child(panel, "secondPlace"), 0, -60);
        Place(Child(panel, "middlePlace"), 0, 0);
        Sprite(panel, "uiHand");

        GameObject mask = Child(null, "MaskCamera");
        Child(mask.transform, "mask");
        Child(mask.transform, "squarMask");
        Child(mask.transform, "Background");
        mask.AddComponent<MaskCamera>();

        if (tutorial.paySkill != 0)
            ui.skillIds[1] = tutorial.paySkill;
        GameObject go = Child(null, "LevelTutorial");
        go.AddComponent<FingerUpDetector>();
        go.AddComponent<FingerDownDetector>();
        ((LevelTutorial)go.AddComponent(tutorial.type)).takeShootPoint = tutorial.takeShootPoint;
    }
}

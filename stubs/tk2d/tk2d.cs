// Stand-in for 2D Toolkit (tk2d), the 2D sprite plug-in: sprites that keep the name of the sprite
// they show (nothing is drawn), a clipped sprite keeping its visible part, a text mesh whose text
// shows once committed, and a sprite animator playing named clips frame by frame over game time,
// setting its object's sprite to each frame and calling AnimationCompleted when a one-shot clip ends.
using System;
using System.Linq;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    /// <summary>The name of the sprite shown.</summary>
    public string spriteName = "";

    public void SetSprite(string spriteName) { this.spriteName = spriteName; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    /// <summary>The part of the sprite shown, in fractions of its width and height.</summary>
    public Rect ClipRect { get; set; } = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; } = "";
    /// <summary>The text shown: text as of the last Commit.</summary>
    public string shownText { get; private set; } = "";

    public void Commit() { shownText = text; }
}

/// <summary>A named run of sprite frames.</summary>
[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name = "";
    public string[] frames = new string[0];
    public float fps = 30f;
    public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>The clips it can play; the first is the default clip.</summary>
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }
    public int CurrentFrame { get; private set; }
    public bool Playing { get; private set; }
    float clipTime;

    /// <summary>The current clip again from its start, else the default clip.</summary>
    public void Play() { Play(CurrentClip ?? clips.FirstOrDefault()); }

    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = clips.FirstOrDefault(c => c.name == name);
        if (clip == null) Debug.LogWarning("tk2dSpriteAnimator on " + gameObject.name + " has no clip " + name);
        else Play(clip);
    }

    void Play(tk2dSpriteAnimationClip clip)
    {
        if (clip == null || clip.frames.Length == 0) return;
        CurrentClip = clip;
        Playing = true;
        clipTime = 0;
        Show(0);
    }

    public void Stop() { Playing = false; }

    /// <summary>Shows that frame of the current clip; playing goes on from it.</summary>
    public void SetFrame(int currFrame)
    {
        if (CurrentClip == null) CurrentClip = clips.FirstOrDefault();
        if (CurrentClip == null || CurrentClip.frames.Length == 0) return;
        int frame = currFrame % CurrentClip.frames.Length;
        clipTime = frame / CurrentClip.fps;
        Show(frame);
    }

    void Show(int frame)
    {
        CurrentFrame = frame;
        tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
        if (sprite != null) sprite.SetSprite(CurrentClip.frames[frame]);
    }

    void Update()
    {
        if (!Playing) return;
        tk2dSpriteAnimationClip clip = CurrentClip;
        clipTime += Time.deltaTime;
        int frame = (int)(clipTime * clip.fps);
        if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) frame %= clip.frames.Length;
        else if (frame >= clip.frames.Length)
        {
            Show(clip.frames.Length - 1);
            Playing = false;
            if (AnimationCompleted != null) AnimationCompleted(this, clip);
            return;
        }
        if (frame != CurrentFrame) Show(frame);
    }
}

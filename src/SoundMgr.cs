using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects, each clip on an AudioSource of its own (a child
/// object named after the clip). One clip at a time is the music; the others are effects. The
/// settings' switches mute the music or the effects.
/// </summary>
public class SoundMgr : Singleton<SoundMgr>
{
    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
    private string music;
    private bool audioOn = true;
    private bool musicOn = true;

    private AudioSource GetSource(string name)
    {
        AudioSource source;
        if (!sources.TryGetValue(name, out source) || source == null)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = transform;
            source = go.AddComponent<AudioSource>();
            sources[name] = source;
        }
        return source;
    }

    /// <summary>
    /// Preloads an effect clip.
    /// </summary>
    public void LoadSound(string name)
    {
        GetSource(name).mute = !audioOn;
    }

    /// <summary>
    /// Loads the background music and plays it in a loop, in place of the music before.
    /// </summary>
    public void LoadMusic(string name)
    {
        if (music != null && music != name)
            StopSound(music);
        music = name;
        AudioSource source = GetSource(name);
        source.mute = !musicOn;
        source.loop = true;
        source.Play();
    }

    public void PlaySound(string name, bool loop)
    {
        AudioSource source = GetSource(name);
        source.mute = name == music ? !musicOn : !audioOn;
        source.loop = loop;
        source.Play();
    }

    public void StopSound(string name)
    {
        AudioSource source;
        if (sources.TryGetValue(name, out source) && source != null)
            source.Stop();
    }

    public void StopAllSound()
    {
        foreach (AudioSource source in sources.Values)
            if (source != null)
                source.Stop();
    }

    public void SetVol(string name, float volume)
    {
        GetSource(name).volume = volume;
    }

    /// <summary>
    /// Sound effects on or off.
    /// </summary>
    public void SetAudioOn(bool on)
    {
        audioOn = on;
        foreach (KeyValuePair<string, AudioSource> kv in sources)
            if (kv.Key != music && kv.Value != null)
                kv.Value.mute = !on;
    }

    /// <summary>
    /// Music on or off.
    /// </summary>
    public void SetMusicOn(bool on)
    {
        musicOn = on;
        if (music != null)
            GetSource(music).mute = !on;
    }
}

using System;
using UnityEngine;

/// <summary>
/// The scene manager, kept across scene loads: it takes the player from the title into the main
/// menu when the start button broadcasts "StartGame", and loads a level through the Loading scene.
/// </summary>
public class LevelMgr : Singleton<LevelMgr>
{
    /// <summary>
    /// The title was entered by logging out; cleared when a login arrives.
    /// </summary>
    public bool logoutEnter;

    /// <summary>
    /// The scene the Loading scene loads next.
    /// </summary>
    public string LevelToLoad { get; set; }

    void Awake()
    {
        // A title scene loaded again brings a second manager: the first one stays.
        if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Messenger.AddListener("StartGame", StartGame);
    }

    private void StartGame()
    {
        Application.LoadLevel("MainScene");
    }

    /// <summary>
    /// Loads the Loading scene, which frees the old level's resources and then loads level.
    /// </summary>
    public void LoadLevelByLoading(string level)
    {
        LevelToLoad = level;
        Application.LoadLevel("Loading");
    }

    /// <summary>
    /// Frees what the previous level loaded and nothing holds any more.
    /// </summary>
    public void DestroyResource()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}

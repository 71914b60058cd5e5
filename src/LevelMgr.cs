using System;
using System.Collections.Generic;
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

    /// <summary>
    /// The stage type of the endless levels, whose waves never end.
    /// </summary>
    public const int EndlessType = 6;

    private List<List<Vector3>> paths = new List<List<Vector3>>();
    private int curPath;
    private bool isRing;
    private List<Vector3> ringPath;

    /// <summary>
    /// The level played: the number its scene is named by (the tutorial level's is negative).
    /// </summary>
    public int GetCurLevel()
    {
        int level;
        return int.TryParse(LevelToLoad, out level) ? level : 0;
    }

    /// <summary>
    /// The chapter of the level played: the player's chapter, -1 for the tutorial level.
    /// </summary>
    public int CurChapter
    {
        get { return GetCurLevel() < 0 ? -1 : Player.Instance.CurChapter; }
    }

    public bool IsEndlessLevel()
    {
        return ResourcesMgr.Instance.GetStageType(GetCurLevel()) == EndlessType;
    }

    /// <summary>
    /// A level of the map's chapters: not the tutorial level, a gold stage or an endless level.
    /// </summary>
    public bool IsNormalLevel()
    {
        int level = GetCurLevel();
        return level > 0 && !IsEndlessLevel() && ResourcesMgr.Instance.GetGoldStage(level) == null;
    }

    /// <summary>
    /// The level's paths, each a line of points; the chain runs on the first.
    /// </summary>
    public void SetUpPaths(List<List<Vector3>> _paths)
    {
        paths = _paths;
        curPath = 0;
        isRing = false;
    }

    /// <summary>
    /// The chain goes onto path pathIndex, a ring run's or a normal one.
    /// </summary>
    public void SetIsRing(bool _isRing, int pathIndex)
    {
        isRing = _isRing;
        curPath = Mathf.Clamp(pathIndex, 0, Mathf.Max(0, paths.Count - 1));
        if (isRing)
        {
            List<List<Vector3>> ringPaths = UtilAlgorithm.GetCurStage().RingPaths;
            ringPath = ringPaths[pathIndex % ringPaths.Count];
        }
    }

    public bool IsRing
    {
        get { return isRing; }
    }

    private List<Vector3> GetPath(int pathIndex)
    {
        if (isRing && pathIndex == 0)
            return ringPath;
        return paths[pathIndex == 0 ? curPath : pathIndex];
    }

    /// <summary>
    /// The length of a path: the steps from its start to its end.
    /// </summary>
    public float GetPathLength(int pathIndex = 0)
    {
        List<Vector3> path = GetPath(pathIndex);
        float length = 0;
        for (int i = 1; i < path.Count; i++)
            length += Vector3.Distance(path[i - 1], path[i]);
        return length;
    }

    /// <summary>
    /// The point step world units along a path from its start (path 0 is the one the chain is
    /// on); steps before the start or past the end give the end points.
    /// </summary>
    public Vector3 GetPosByStep(float step, int pathIndex = 0)
    {
        List<Vector3> path = GetPath(pathIndex);
        if (step <= 0)
            return path[0];
        for (int i = 1; i < path.Count; i++)
        {
            float d = Vector3.Distance(path[i - 1], path[i]);
            if (step <= d)
                return Vector3.Lerp(path[i - 1], path[i], step / d);
            step -= d;
        }
        return path[path.Count - 1];
    }
}

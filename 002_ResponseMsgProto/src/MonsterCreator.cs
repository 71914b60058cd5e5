using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The waves: the kinds of the balls still to roll in, read from the end of the queue, each
/// wave closed by the pusher (kind 0). A stage of no set number of waves runs on without end.
/// </summary>
public class MonsterCreator : SingletonDestroyable<MonsterCreator>
{
    List<int> queue = new List<int>();
    int numKinds = 3;
    int numBalls = 30;
    int numWaves = 1;
    int waveIndex;

    public static MonsterCreator Instance
    {
        get { return (MonsterCreator)mInstance; }
        set { mInstance = value; }
    }

    public int NumKinds
    {
        get { return numKinds; }
    }

    /// <summary>Balls of one wave, the pusher not counted.</summary>
    public int NumBalls
    {
        get { return numBalls; }
    }

    /// <summary>Sets the stage's waves up and makes the first: kinds 1 to kinds, balls a wave, waves (0 = no end).</summary>
    public void SetUp(int kinds, int balls, int waves)
    {
        numKinds = Mathf.Clamp(kinds, 1, UtilAlgorithm.KINDCOUNT);
        numBalls = balls;
        numWaves = waves;
        waveIndex = 0;
        MakeWave();
    }

    /// <summary>A wave of random colours, no three of one kind in a row.</summary>
    void MakeWave()
    {
        queue.Clear();
        queue.Add(UtilAlgorithm.PUSHKIND);
        for (int i = 0; i < numBalls; i++)
        {
            int kind = Random.Range(1, numKinds + 1);
            int n = queue.Count;
            if (numKinds > 1 && n > 2 && queue[n - 1] == kind && queue[n - 2] == kind)
                kind = kind % numKinds + 1;
            queue.Add(kind);
        }
    }

    public bool HasNext()
    {
        return queue.Count > 0;
    }

    public int Next()
    {
        int kind = queue[queue.Count - 1];
        queue.RemoveAt(queue.Count - 1);
        return kind;
    }

    /// <summary>The balls still to come are these kinds, read from the end.</summary>
    public void SetQueue(List<int> kinds)
    {
        queue = new List<int>(kinds);
    }

    /// <summary>Starts the next wave; false when the stage's waves are done.</summary>
    public bool NextWave()
    {
        if (numWaves > 0 && waveIndex + 1 >= numWaves)
            return false;
        waveIndex++;
        MakeWave();
        return true;
    }

    public int GetWaveIndex()
    {
        return waveIndex;
    }
}

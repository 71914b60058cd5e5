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

    RingRound ring;

    /// <summary>The skill the ring round gives free (0 = none).</summary>
    public int FreeSkill
    {
        get { return ring == null ? 0 : ring.FreeSkill; }
    }

    /// <summary>The largest clear of the ring round that grades it A (with the ring emptied).</summary>
    public int ConditionA
    {
        get { return ring == null ? 0 : ring.ConditionA; }
    }

    /// <summary>The largest clear of the ring round that grades it B.</summary>
    public int ConditionB
    {
        get { return ring == null ? 0 : ring.ConditionB; }
    }

    /// <summary>The shooter's balls of the ring round, in turn.</summary>
    public List<int> RingShots
    {
        get { return ring == null ? new List<int>() : ring.Shots; }
    }

    /// <summary>
    /// The balls of a ring round (round 1 to 5 of the ring run; below 1, one of the stage's rounds
    /// at random), put on the ring path behind one another, front first.
    /// </summary>
    public List<Monster> GetSpecialList(int round)
    {
        List<RingRound> rings = UtilAlgorithm.GetCurStage().Rings;
        ring = rings[round > 0 ? (round - 1) % rings.Count : Random.Range(0, rings.Count)];
        List<Monster> list = new List<Monster>();
        for (int i = 0; i < ring.Balls.Count; i++)
        {
            Monster m = MonsterListMgr.Instance.Spawn(ring.Balls[i]);
            m.SetStep((ring.Balls.Count - i) * Monster.Size);
            list.Add(m);
        }
        return list;
    }
}

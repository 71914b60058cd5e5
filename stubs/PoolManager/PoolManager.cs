// Stand-in for PoolManager, the object pooling plug-in: named pools (SpawnPool components, known
// to PoolManager.Pools by poolName, else their object's name, while they live). Spawn makes a copy
// of a prefab with Object.Instantiate, or reuses one despawned before, puts it under the pool,
// activates it and sends it OnSpawned; Despawn sends OnDespawned and deactivates it for reuse.
// A particle system spawned is played and despawned when it stops playing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PoolManager
{
    public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
    readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

    public SpawnPool this[string key]
    {
        get
        {
            SpawnPool p;
            if (pools.TryGetValue(key, out p) && p) return p;
            throw new KeyNotFoundException("No SpawnPool named " + key);
        }
    }

    /// <summary>A new pool: a game object of that name in the scene, with a SpawnPool, known at once.</summary>
    public SpawnPool Create(string poolName)
    {
        SpawnPool p = new GameObject(poolName).AddComponent<SpawnPool>();
        p.poolName = poolName;
        Add(p);
        return p;
    }

    internal void Add(SpawnPool p) { pools[p.poolName] = p; }

    internal void Remove(SpawnPool p)
    {
        SpawnPool q;
        if (pools.TryGetValue(p.poolName, out q) && ReferenceEquals(p, q)) pools.Remove(p.poolName);
    }
}

public class SpawnPool : MonoBehaviour
{
    public string poolName = "";

    class Entry { public Transform prefab, instance; public bool spawned; }
    readonly List<Entry> entries = new List<Entry>();
    int made;

    void Awake()
    {
        if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
        PoolManager.Pools.Add(this);
    }

    void OnDestroy() { PoolManager.Pools.Remove(this); }

    /// <summary>At the prefab's own position and rotation.</summary>
    public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation); }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        entries.RemoveAll(e => !e.instance);
        Entry entry = entries.FirstOrDefault(e => !e.spawned && ReferenceEquals(e.prefab, prefab));
        if (entry == null)
        {
            GameObject copy = (GameObject)Instantiate(prefab.gameObject, pos, rot);
            copy.name = prefab.name + (++made).ToString("000");
            entry = new Entry { prefab = prefab, instance = copy.transform };
            entries.Add(entry);
        }
        Transform t = entry.instance;
        t.SetParent(transform, true);
        t.position = pos;
        t.rotation = rot;
        entry.spawned = true;
        t.gameObject.SetActive(true);
        t.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
        return t;
    }

    public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
    {
        ParticleSystem p = Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();
        p.Play();
        StartCoroutine(DespawnWhenStopped(p));
        return p;
    }

    IEnumerator DespawnWhenStopped(ParticleSystem p)
    {
        while (p && p.isPlaying) yield return null;
        if (p && IsSpawned(p.transform)) Despawn(p.transform);
    }

    public void Despawn(Transform instance)
    {
        Entry entry = entries.FirstOrDefault(e => e.spawned && ReferenceEquals(e.instance, instance));
        if (entry == null)
        {
            Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " is not spawned here");
            return;
        }
        entry.spawned = false;
        instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
        instance.gameObject.SetActive(false);
    }

    public bool IsSpawned(Transform instance)
    {
        return entries.Any(e => e.spawned && ReferenceEquals(e.instance, instance));
    }
}

using System.Collections.Generic;

/// <summary>
/// A dictionary with Java-style calls: Put adds or replaces, Get gives default(V) for a missing key.
/// </summary>
public class Map<K, V> : Dictionary<K, V>
{
    public void Put(K key, V value)
    {
        this[key] = value;
    }

    public V Get(K key)
    {
        V value;
        TryGetValue(key, out value);
        return value;
    }
}

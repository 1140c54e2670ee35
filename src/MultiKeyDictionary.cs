/*
 * A two-level dictionary keyed by T1 then T2. Reading through its indexer creates and stores an
 * empty inner dictionary for an unseen key. ContainsKey(key1, key2) checks both levels.
 */
using System.Collections.Generic;
 
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());
 
            TryGetValue(key, out var t);
 
            return t;
        }
    }
 
    public bool ContainsKey(T1 key1, T2 key2)
    {
        TryGetValue(key1, out var value);
 
        // A missing key1 leaves value null, so this returns false without adding an entry.
        return value?.ContainsKey(key2) ?? false;
    }
}

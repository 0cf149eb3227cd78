/*
 * Maps each key to a list of values kept in key order, using a SortedDictionary with the default
 * or a given comparer; Add appends to the key's list and creates it on first use.
 */
using System.Collections;
using System.Collections.Generic;

public class MultiSortedDictionary<Key, Value>
{
    private SortedDictionary<Key, List<Value>> dic_;

    public MultiSortedDictionary()
    {
        dic_ = new SortedDictionary<Key, List<Value>>();
    }

    public MultiSortedDictionary(IComparer<Key> comparer)
    {
        dic_ = new SortedDictionary<Key, List<Value>>(comparer);
    }

    public void Add(Key key, Value value)
    {
        List<Value> values = null;
        if (dic_.TryGetValue(key, out values) == true)
        {
            values.Add(value);
        }
        else
        {
            values = new List<Value>();
            values.Add(value);
            dic_.Add(key, values);
        }
    }

    public bool ContainsKey(Key key)
    {
        return dic_.ContainsKey(key);
    }

    /// <summary>
    /// Reading a missing key adds and returns an empty list, so ContainsKey is true for that key
    /// afterward.
    /// </summary>
    public List<Value> this[Key key]
    {
        get
        {
            List<Value> values = null;
            if (dic_.TryGetValue(key, out values) == false)
            {
                values = new List<Value>();
                dic_.Add(key, values);
            }

            return values;
        }
    }

    /// <summary>
    /// Unlike the indexer, returns null for a missing key and adds nothing.
    /// </summary>
    public List<Value> TryGetValue(Key key)
    {
        List<Value> values = null;
        if (dic_.TryGetValue(key, out values) == true)
        {
            return values;
        }
        return null;
    }

    public void Clear()
    {
        dic_.Clear();
    }

    public IEnumerable<Key> keys
    {
        get { return dic_.Keys; }
    }
}

using System.Collections.Generic;

/// <summary>
/// This Data Structure is in fact a kind of dictionary in which one may assign more than one value to a particular key,
/// instead of collision arises.
/// </summary>
/// <typeparam name="K">Key of the Multimap</typeparam>
/// <typeparam name="T">Element list T</typeparam>
public sealed class HashSetMultimap<K, T>
{
    /// <summary>
    /// Inner representation as a Dictionary
    /// </summary>
    private IDictionary<K, HashSet<T>> _map;

    /// <summary>
    /// Default constructor
    /// </summary>
    public HashSetMultimap()
    {
        _map = new Dictionary<K, HashSet<T>>();
    }
    
    /// <summary>
    /// Destructor
    /// </summary>
    ~HashSetMultimap()
    {
        _map.Clear();
    }

    /// <summary>
    /// Stores key/value pair on the Multimap instance
    /// </summary>
    /// <param name="key">Key parameter</param>
    /// <param name="elements">Elements parameter</param>
    public void Put(K key, params T[] elements)
    {
        foreach (var element in elements)
        {
            if (_map.ContainsKey(key))
            {
                _map[key].Add(element);
            }
            else
            {
                var valueList = new HashSet<T> { element };
                _map.Add(key, valueList);
            }
        }
    }

    /// <summary>
    /// Get the element related to a key
    /// </summary>
    /// <param name="key">Key parameter</param>
    /// <returns>HashSet corresponding to the key</returns>
    public HashSet<T> Get(K key)
    {
        return _map.ContainsKey(key) ? _map[key] : new HashSet<T>();
    }
    
    /// <summary>
    /// Check whether the table is empty
    /// </summary>
    /// <returns>True when no key is stored</returns>
    public bool IsEmpty()
    {
        return Count == 0;
    }
    
    /// <summary>
    /// Get the amount of key/set pair
    /// </summary>
    public int Count => _map.Count;
    public ICollection<K> Keys => _map.Keys;
}

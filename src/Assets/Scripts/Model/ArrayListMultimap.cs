using System.Collections.Generic;

/// <summary>
/// This Data Structure is in fact a kind of dictionary in which one may assign more than one value to a particular key,
/// instead of collision arises.
/// </summary>
/// <typeparam name="K">Key of the Multimap</typeparam>
/// <typeparam name="T">Element list T</typeparam>
public sealed class ArrayListMultimap<K, T>
{
    /// <summary>
    /// Inner representation as a Dictionary
    /// </summary>
    private IDictionary<K, List<T>> _map;

    /// <summary>
    /// Default constructor
    /// </summary>
    public ArrayListMultimap()
    {
        _map = new Dictionary<K, List<T>>();
    }
    
    /// <summary>
    /// Destructor
    /// </summary>
    ~ArrayListMultimap()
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
                var valueList = new List<T> {element};
                _map.Add(key, valueList);
            }
        }
    }

    /// <summary>
    /// Get the element related to a key
    /// </summary>
    /// <param name="key">Key parameter</param>
    /// <returns>List corresponding to the key</returns>
    public List<T> Get(K key)
    {
        return _map.ContainsKey(key) ? _map[key] : new List<T>();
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
    /// Get the amount of key/list pair
    /// </summary>
    public int Count => _map.Count;
    public ICollection<K> Keys => _map.Keys;

    public void Clear()
    {
        _map.Clear();
    }
}

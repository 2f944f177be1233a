/*
 * Adds each element of one collection to a list or hash set; hash sets silently skip duplicates.
 */
using System.Collections.Generic;
using System.Linq;

namespace Util
{
    public static class CollectionExtensions
    {
        public static void AddMany<T>(this IList<T> list, IList<T> elements)
        {
            // Copying to an array first lets a list be appended to itself without changing it
            // mid-enumeration.
            foreach (T p in elements.ToArray())
            {
                list.Add(p);
            }
        }

        public static void AddMany<T>(this HashSet<T> hSet, HashSet<T> elements)
        {
            foreach (T p in elements)
            {
                hSet.Add(p);
            }
        }

        public static void AddMany<T>(this HashSet<T> hSet, IList<T> elements)
        {
            foreach (T p in elements)
            {
                hSet.Add(p);
            }
        }
    }
}

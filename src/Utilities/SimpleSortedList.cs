/*
 * Key-value list kept in two parallel ArrayLists, sorted by a shared comparer as entries are
 * added. Lookups scan linearly and match by Equals, not by the comparer, and there is no removal.
 */
using System;
using System.Collections;

namespace TalreLin.Geometry.Utilities
{
    [Serializable]
    public class SimpleSortedList
    {
        private ArrayList _Keys = new ArrayList();
        private ArrayList _Values = new ArrayList();
        private static IComparer Default = new AlphabeticalComparer();

        public IList Values
        {
            get
            {
                return _Values;
            }
        }

        public int Count
        {
            get
            {
                return _Values.Count;
            }
        }

        public object this[object key]
        {
            get
            {
                // A missing key gives index -1, which makes the ArrayList indexer throw.
                return _Values[IndexOfKey(key)];
            }
        }

        internal int IndexOfValue(object value)
        {
            for (int i = 0; i < _Values.Count; ++i)
            {
                object current = _Values[i];
                if (SimpleSortedList.Equals(value, current))
                    return i;
            }
            return -1;
        }

        internal int IndexOfKey(object key)
        {
            for (int i = 0; i < _Keys.Count; ++i)
            {
                object current = _Keys[i];
                if (SimpleSortedList.Equals(key, current))
                    return i;
            }
            return -1;
        }

        public bool ContainsKey(object key)
        {
            return IndexOfKey(key) != -1;
        }

        public void Add(object key, object value)
        {
            int index = 0;
            for (; index < _Keys.Count; ++index)
            {
                // Inserts before the first key that the new key compares greater than, so keys run
                // in descending comparer order; e.g. a new key less than key 0 but greater than
                // key 1 lands at index 1.
                int comparison = SimpleSortedList.Default.Compare(key, _Keys[index]);
                // A key that compares equal to an existing one throws before anything is inserted.
                if (comparison == 0)
                    throw new InvalidOperationException("Unsupported duplicate keys");
                if (comparison > 0)
                    break;
            }
            _Keys.Insert(index, key);
            _Values.Insert(index, value);
        }

        public static bool Equals(object o1, object o2)
        {
            // Two nulls are equal, and a null never equals a non-null.
            if (o1 == null)
                return o2 == null;

            return o1.Equals(o2);
        }
    }
}

using System;
using System.Collections;

namespace ZendeRel.Text
{
    /// <summary>
    /// A dictionary that cannot be changed once made, e.g. the attributes of a piece of text. Two
    /// of them are equal when they hold equal values under the same keys.
    /// </summary>
    [Serializable]
    public class ReadonlyHashtable : IDictionary
    {
        public static readonly ReadonlyHashtable Empty = new ReadonlyHashtable();

        private readonly Hashtable table;

        public ReadonlyHashtable()
        {
            table = new Hashtable();
        }

        /// <summary>A copy of the entries of d; null gives an empty table.</summary>
        public ReadonlyHashtable(IDictionary d)
        {
            table = d == null ? new Hashtable() : new Hashtable(d);
        }

        /// <summary>The same entries in a table that can be changed.</summary>
        public Hashtable ToHashtable()
        {
            return new Hashtable(table);
        }

        /// <summary>The table itself when it is one, else a read-only copy of d.</summary>
        public static ReadonlyHashtable From(IDictionary d)
        {
            return d as ReadonlyHashtable ?? (d == null || d.Count == 0 ? Empty : new ReadonlyHashtable(d));
        }

        public object this[object key]
        {
            get { return table[key]; }
            set { throw new NotSupportedException(); }
        }

        public ICollection Keys { get { return table.Keys; } }
        public ICollection Values { get { return table.Values; } }
        public bool IsReadOnly { get { return true; } }
        public bool IsFixedSize { get { return true; } }
        public int Count { get { return table.Count; } }
        public object SyncRoot { get { return table.SyncRoot; } }
        public bool IsSynchronized { get { return false; } }

        public bool Contains(object key) { return table.Contains(key); }
        public void Add(object key, object value) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public void Remove(object key) { throw new NotSupportedException(); }
        public void CopyTo(Array array, int index) { table.CopyTo(array, index); }
        public IDictionaryEnumerator GetEnumerator() { return table.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return table.GetEnumerator(); }

        public override bool Equals(object obj)
        {
            ReadonlyHashtable other = obj as ReadonlyHashtable;
            if (other == null || other.Count != Count) return false;
            foreach (DictionaryEntry e in table)
                if (!other.table.Contains(e.Key) || !object.Equals(e.Value, other.table[e.Key]))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            foreach (DictionaryEntry e in table)
                hash ^= e.Key.GetHashCode() ^ (e.Value == null ? 0 : e.Value.GetHashCode() * 31);
            return hash;
        }
    }
}

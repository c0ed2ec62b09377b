using System.Collections.Generic;

namespace ZendeRel.Controls
{
    /// <summary>The cell that draws each key (a cell type or a node), with one for all others.</summary>
    public class CellManager<K, V> where V : class
    {
        readonly Dictionary<K, V> cells = new Dictionary<K, V>();

        public V DefaultValue { get; set; }

        public V this[K key]
        {
            get
            {
                V v;
                return key != null && cells.TryGetValue(key, out v) ? v : DefaultValue;
            }
            set
            {
                if (value == null)
                    cells.Remove(key);
                else
                    cells[key] = value;
            }
        }
    }
}

/*
 * Hashtable that also records each key in an ArrayList in the order it was first added, and
 * returns that list from Keys. Code that loops over Keys, such as AccessHelper.PrepareCommand
 * adding command parameters, therefore sees them in insertion order. Add, the indexer setter,
 * Remove and Clear keep both stores in step, but GetEnumerator is the base one and follows hash
 * order.
 */
using System.Collections;

namespace FENDEDOR.common
{
    /// <summary>
    /// 按添加顺序保存键的哈希表
    /// </summary>
    public class SortHashtable : Hashtable
    {
        private ArrayList keys = new ArrayList();
        public SortHashtable()
        {
        }

        public override void Add(object key, object value)
        {
            base.Add(key, value);
            keys.Add(key);
        }

        public override object this[object key]
        {
            get
            {
                return base[key];
            }
            set
            {
                // Overwriting an existing key keeps its first position.
                if (!base.ContainsKey(key))
                {
                    keys.Add(key);
                }
                base[key] = value;
            }
        }

        public override System.Collections.ICollection Keys
        {
            get
            {
                return keys;
            }
        }

        public override void Clear()
        {
            base.Clear();
            keys.Clear();
        }

        public override void Remove(object key)
        {
            base.Remove(key);
            keys.Remove(key);
        }

        public override IDictionaryEnumerator GetEnumerator()
        {
            return base.GetEnumerator();
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Product
{
    /// <summary>
    /// インスペクターで設定できる辞書
    /// </summary>
    /// <remarks>
    /// The entries are kept as a serialized list of key and value pairs (TPair, a KeyAndValue
    /// subclass closed over the concrete types, since the engine cannot serialize an open
    /// generic). GetTable turns them into a Dictionary the first time it is asked for; a key
    /// listed twice keeps its last value.
    /// </remarks>
    [Serializable]
    public class SerializableDictionary<TKey, TValue, TPair> where TPair : KeyAndValue<TKey, TValue>
    {
        [SerializeField]
        private List<TPair> list = new List<TPair>();

        private Dictionary<TKey, TValue> table;

        /// <summary>
        /// 辞書を取得する
        /// </summary>
        public Dictionary<TKey, TValue> GetTable()
        {
            if (this.table == null)
            {
                this.table = new Dictionary<TKey, TValue>();
                if (this.list != null)
                {
                    for (int i = 0; i < this.list.Count; ++i)
                    {
                        var pair = this.list[i];
                        if (pair != null)
                        {
                            this.table[pair.Key] = pair.Value;
                        }
                    }
                }
            }
            return this.table;
        }
    }
}

using System;

namespace Product
{
    /// <summary>
    /// キーと値の組（インスペクターで設定する辞書の一要素）
    /// </summary>
    /// <remarks>
    /// Serializable, so a subclass closed over concrete types can be listed in a prefab; see
    /// SerializableDictionary.
    /// </remarks>
    [Serializable]
    public class KeyAndValue<TKey, TValue>
    {
        /// <summary>
        /// キー
        /// </summary>
        public TKey Key;

        /// <summary>
        /// 値
        /// </summary>
        public TValue Value;

        public KeyAndValue(TKey key, TValue value)
        {
            this.Key = key;
            this.Value = value;
        }
    }
}

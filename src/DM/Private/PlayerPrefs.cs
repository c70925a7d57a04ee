/*
 * Stores and reads device-local values through UnityEngine.PlayerPrefs, addressed by
 * PlayerPrefsKeys members instead of raw strings. Every getter and setter first turns the member
 * into its key with Key, and the getters return the given default when nothing is stored under
 * that key. Save writes pending changes to disk.
 */
namespace Product.DM.Private
{
    /// <summary>
    /// PlayerPrefsKeysをキーにした端末保存
    /// </summary>
    /// <remarks>
    /// キーは数値で保存するので、PlayerPrefsKeysの値は変更しないこと
    /// </remarks>
    public static class PlayerPrefs
    {
        /// <summary>
        /// The key is the member's decimal value, so a member worth 7 is stored under "7"; renaming
        /// a member keeps its data, and two members sharing a value share one stored entry.
        /// </summary>
        static string Key(PlayerPrefsKeys key)
        {
            return ((int)key).ToString();
        }

        public static string GetString(PlayerPrefsKeys key, string defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetString(Key(key), defaultValue);
        }

        public static void SetString(PlayerPrefsKeys key, string value)
        {
            UnityEngine.PlayerPrefs.SetString(Key(key), value);
        }

        public static int GetInt(PlayerPrefsKeys key, int defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetInt(Key(key), defaultValue);
        }

        public static void SetInt(PlayerPrefsKeys key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(Key(key), value);
        }

        public static float GetFloat(PlayerPrefsKeys key, float defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetFloat(Key(key), defaultValue);
        }

        public static void SetFloat(PlayerPrefsKeys key, float value)
        {
            UnityEngine.PlayerPrefs.SetFloat(Key(key), value);
        }

        public static void Save()
        {
            UnityEngine.PlayerPrefs.Save();
        }
    }
}

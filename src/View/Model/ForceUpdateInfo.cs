/*
 * Holds the per-platform store URLs read from force-update JSON by JsonUtility; the private field
 * names match the JSON keys, and any missing key leaves string.Empty. StoreUrl returns the iOS URL
 * for Ios and Osx, the Android URL for Android, and throws for any other platform.
 */
using System;
using UnityEngine;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 強制アップデートインフォ.
    /// </summary>
    [Serializable]
    public class ForceUpdateInfo
    {
        /// <summary>
        /// IOS ストアURL.
        /// </summary>
        [SerializeField]
        private string ios_store_url = string.Empty;

        /// <summary>
        /// Android ストアURL.
        /// </summary>
        [SerializeField]
        private string android_store_url = string.Empty;

        /// <summary>
        /// Gets the store URL.
        /// </summary>
        /// <value>The store URL.</value>
        public string StoreUrl
        {
            get
            {
                switch (AppConfig.Platform)
                {
                    case Platform.Ios:
                    // OSX falls through to the same URL as iOS.
                    case Platform.Osx:
                        return ios_store_url;
                    case Platform.Android:
                        return android_store_url;
                    default:
                        throw new Exception("incompatible platform. " + AppConfig.Platform);
                }
            }
        }
    }
}

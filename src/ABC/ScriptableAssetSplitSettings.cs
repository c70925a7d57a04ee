using System;
using System.Collections.Generic;
using UnityEngine;

namespace ABC
{
    /// <summary>
    /// アセットバンドル分割設定
    /// 元のバンドル (例: card_icon) のアセットが、どの分割バンドルに入ったかの一覧。
    /// 分割情報バンドル (splitinfo) に、元のバンドル名のアセットとして入っている。
    /// </summary>
    public class ScriptableAssetSplitSettings : ScriptableObject
    {
        /// <summary>
        /// アセット1件分の分割先
        /// </summary>
        [Serializable]
        public class SplitInfo
        {
            /// <summary>
            /// アセット名
            /// </summary>
            public string AssetName;

            /// <summary>
            /// 分割名 (元のバンドル名に付く接尾辞。例: "_2")
            /// </summary>
            public string SplitName;

            /// <summary>
            /// 分割後のバンドル名 (例: "card_icon_2")
            /// </summary>
            public string BundleName;
        }

        [SerializeField]
        private List<SplitInfo> infos = new List<SplitInfo>();

        /// <summary>
        /// 分割先の一覧
        /// </summary>
        public List<SplitInfo> Infos { get { return infos; } }
    }
}

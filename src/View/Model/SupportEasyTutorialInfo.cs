/*
 * Bundles a tutorial type and title with the tutorial entries looked up for that type, plus the
 * distinct asset paths those entries need.
 */
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// サポーターとかへのチュートリアル情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class SupportEasyTutorialInfo
    {
        /// <summary>
        /// 種別
        /// </summary>
        public EasyTutorialType Type { get; private set; }

        /// <summary>
        /// タイトル
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// チュートリアル情報のリスト
        /// </summary>
        public List<EasyTutorialInfo> Tutorials { get; private set; }

        /// <summary>
        /// チュートリアル関連のアセットのパス
        /// </summary>
        public string[] AssetPaths { get; private set; }

        /// <summary>
        /// サポーターの簡易チュートリアル情報のコンストラクタ
        /// </summary>
        /// <param name="vo">サポーターの簡易チュートリアル情報価値オブジェクト</param>
        public SupportEasyTutorialInfo(SupportEasyTutorialVO vo)
        {
            Type = vo.Type;
            Title = vo.Title;
            // Entries are fetched from EasyTutorialDM by Type, so Type must be assigned before
            // this line.
            Tutorials = EasyTutorialDM.GetEasyTutorialInfo(Type).Select(e => EasyTutorialInfo.Create(e)).ToList();
            // The HashSet drops repeated paths: entries using paths A, A and B give a two-element
            // array, and the array order is not guaranteed to follow the tutorials.
            AssetPaths = new HashSet<string>(Tutorials.Select(i => i.AssetPath)).ToArray();
        }
    }
}

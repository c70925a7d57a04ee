using Product.DM;

namespace Product.View
{
    /// <summary>
    /// キャラクタープロフィール情報
    /// </summary>
    /// <remarks>
    /// What the profile popup (CharacterProfileParts) shows for a student or a yokai:
    /// StudentProfileInfo and YokaiProfileInfo fill it from the character master.
    /// </remarks>
    public interface ICharacterProfileInfo
    {
        /// <summary>名前</summary>
        string Name { get; }

        /// <summary>名前のよみ</summary>
        string Kana { get; }

        /// <summary>声優</summary>
        string Cv { get; }

        /// <summary>所属</summary>
        CharacterBelongType Belong { get; }

        /// <summary>立ち絵のアセットパス</summary>
        string AssetPath { get; }

        /// <summary>
        /// プロフィール項目 (A: 項目名の辞書キー, B: 内容)
        /// </summary>
        Tuple<string, string>[] DataList { get; }

        /// <summary>説明</summary>
        string Description { get; }

        /// <summary>
        /// ポーズ情報の取得
        /// </summary>
        CharacterPoseInfo GetPoseInfo(ResourceCacheKey cacheKey);
    }
}

/*
 * Wraps one character, or its absence, as an element of the profile character list, with its image
 * path, yokai flag and name-label color.
 */
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
    /// <summary>
    /// プロフィール設定に表示するキャラクター情報
    /// キャラクターなし (null) の場合は、Id 0 の「空き」の要素になる
    /// </summary>
    public class MenuUserProfileCharacterInfo : IMenuUserProfileElementListInfo
    {
        public MenuUserProfileCharacterInfo(CharacterVO vo)
        {
            // A null VO becomes the empty entry: Id 0, an empty name, not yokai, the shared
            // empty-card image and a white label. The early return skips every read from vo.
            if (vo == null)
            {
                Id = 0;
                Name = string.Empty;
                IsYokai = false;
                AssetPath = ViewConst.MenuUserProfileEmptyCardImage;
                NameLabelColor = Color.white;
                return;
            }

            Id = vo.Id;
            Name = vo.Name;
            // Only the Yokai character type sets IsYokai; every other type counts as not yokai.
            IsYokai = vo.CharacterType == CharacterType.Yokai;
            AssetPath = PathUtil.GetCharacterPartPath(vo);
            // The label color comes from the character's belong type.
            NameLabelColor = vo.BelongType.ToBelongTypeColor();
        }

        /// <summary>
        /// キャラクターマスターID (空きは 0)
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// キャラクター名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 妖怪か
        /// </summary>
        public bool IsYokai { get; private set; }

        /// <summary>
        /// キャラクター画像のアセットパス
        /// </summary>
        public string AssetPath { get; private set; }

        /// <summary>
        /// 名前ラベルの色 (所属の色)
        /// </summary>
        public Color NameLabelColor { get; private set; }
    }
}

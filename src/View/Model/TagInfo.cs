/*
 * Item view data for a title, adding whether it is new, whether it is the user's current title and
 * whether it is owned.
 */
using UnityEngine;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 称号情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class TagInfo : ItemInfo
    {
        public TagInfo(TagVO vo)
            : base(vo)
        {
            IsNew = vo.IsNew;
            // Compares ids with UserDM.Tag; when no title is set, this is false.
            IsSetting = UserDM.Tag != null && UserDM.Tag.Id == vo.Id;
            IsGained = vo.Amount > 0;
        }

        public bool IsNew { get; private set; }
        public bool IsSetting { get; private set; }
        /// <summary>
        /// 実際に所持しているか
        /// </summary>
        public bool IsGained { get; private set; }
    }
}

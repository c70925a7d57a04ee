/*
 * Holds the view data shared by every stamp, and Create picks the concrete class for a StampVO.
 * Identity is Id plus StampType, so Equals and GetHashCode agree, and the favorite flag, which
 * UpdateFavorite can change later, takes no part in either.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// スタンプ情報の基底クラス
    /// </summary>
    public abstract class StampInfo
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public int[] CharacterMIds { get; private set; }
        public StampType StampType { get; private set; }
        public string AssetPath { get; private set; }

        public bool IsFavorite { get; private set; }

        protected StampInfo(int id, string name, int[] characterMIds, StampType stampType, bool isFavorite)
        {
            Id = id;
            Name = name;
            CharacterMIds = characterMIds;
            StampType = stampType;
            // The asset path is derived once from the type and id, so it stays fixed for the
            // object's life.
            AssetPath = PathUtil.GetStampAssetPath(stampType, id);
            IsFavorite = isFavorite;
        }

        public void UpdateFavorite(bool favorite)
        {
            IsFavorite = favorite;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var info = obj as StampInfo;
            if (info == null) return false;

            // Id 5 as Event and Id 5 as another type are different stamps; name and favorite are
            // ignored.
            return info.Id == Id && info.StampType == StampType;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ StampType.GetHashCode();
        }

        /// <summary>
        /// スタンプ情報を生成する
        /// </summary>
        public static StampInfo Create(StampVO vo)
        {
            switch (vo.StampType)
            {
                case StampType.None:
                    return null;

                case StampType.Event:
                    // An Event type VO that is not an EventStampVO yields null here.
                    return EventStampInfo.Create(vo as EventStampVO);

                default:
                    return new DefaultStampInfo(vo);
            }
        }
    }
}

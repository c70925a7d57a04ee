/*
 * Builds stamp view objects from two master tables, normal and event stamps, marking each one as a
 * favorite when its id appears in the saved favorites of the same StampType. It also saves
 * favorites back to the data store. GetList can limit both tables to stamps linked to one
 * character through any of five character columns, and can leave out event stamps the user has not
 * gained. The combined list is sorted by StampVO's own ordering.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    public static class StampDM
    {
        /// <summary>
        /// The single placeholder fills all five columns, so with 12 a stamp matches if any of its
        /// five character ids is 12.
        /// </summary>
        private static readonly string CharacterSearchQueryFormat =
            "WHERE character_m_id1={0} OR character_m_id2={0} OR character_m_id3={0} OR character_m_id4={0} OR character_m_id5={0} ORDER BY order_index";
        /// <summary>
        /// Used when no character is given: every stamp, in order_index order.
        /// </summary>
        private static readonly string NoneCharacterSearchQuery = "ORDER BY order_index";

        /// <summary>
        /// お気に入りに登録できる数
        /// </summary>
        public static int FavoriteMaxCount { get { return AppParameter.FavoriteStampMaxCount; } }

        /// <summary>
        /// スタンプ一覧を取得
        /// </summary>
        public static List<StampVO> GetList(int? characterMId, bool onlyGained)
        {
            // Each favorite is a tuple whose A holds the StampType and B the stamp id.
            var favorites = DataStore.Instance.StampData.FavoriteStamps;

            var stamps = new List<StampVO>();
            // The onlyGained flag is not applied to normal stamps.
            stamps.AddRange(GetDefaultStampList(characterMId, favorites.Where(s => s.A == StampType.Normal).Select(s => s.B)));
            stamps.AddRange(GetEventStampList(characterMId, onlyGained, favorites.Where(s => s.A == StampType.Event).Select(s => s.B)));
            
            // Sorting uses StampVO's own comparison, so the two tables' results end up interleaved
            // rather than grouped.
            stamps.Sort();
            return stamps;
        }

        /// <summary>
        /// お気に入りのスタンプを保存
        /// </summary>
        public static void SaveFavorite(List<StampVO> stamps)
        {
            // Converts each view object to a (type, id) pair before storing.
            SaveFavorite(stamps.Select(s => Tuple<StampType, int>.Get(s.StampType, s.Id)));
        }

        /// <summary>
        /// お気に入りのスタンプを保存
        /// </summary>
        public static void SaveFavorite(IEnumerable<Tuple<StampType, int>> stamps)
        {
            DataStore.Instance.StampData.UpdateFavoriteStamp(stamps);
        }

        /// <summary>
        /// スタンプVO取得
        /// </summary>
        /// <param name="stampId">StampM.Id</param>
        /// <returns>StampVO</returns>
        public static StampVO Get(StampType stampType, int stampId)
        {
            // None yields null, Normal and Event are looked up with their favorite flag, and any
            // other type throws.
            switch (stampType)
            {
                case StampType.None:
                    return null;

                case StampType.Normal:
                    return new DefaultStampVO(stampId, DataStore.Instance.StampData.FavoriteStamps.Where(s => s.A == StampType.Normal).Any(s => s.B == stampId));

                case StampType.Event:
                    return EventStampVO.Create(stampId, DataStore.Instance.StampData.FavoriteStamps.Where(s => s.A == StampType.Event).Any(s => s.B == stampId));
            }

            throw new System.NotImplementedException(stampType + " is not implements.");
        }

        /// <summary>
        /// デフォルトスタンプリストを取得
        /// </summary>
        static IEnumerable<StampVO> GetDefaultStampList(int? characterMId, IEnumerable<int> favoriteIds)
        {
            var sql = characterMId.HasValue ? string.Format(CharacterSearchQueryFormat, characterMId.Value) : NoneCharacterSearchQuery;
            foreach (var stamp in StampMaster.GetList(sql))
            {
                // An iterator: the master table is read when the result is enumerated, which
                // AddRange in GetList does at once.
                yield return new DefaultStampVO(stamp, favoriteIds.Any(id => id == stamp.Id));
            }
        }

        /// <summary>
        /// イベントスタンプリストを取得
        /// </summary>
        static IEnumerable<StampVO> GetEventStampList(int? characterMId, bool onlyGained, IEnumerable<int> favoriteIds)
        {
            var sql = characterMId.HasValue ? string.Format(CharacterSearchQueryFormat, characterMId.Value) : NoneCharacterSearchQuery;
            EventStampVO vo = null;
            foreach (var stamp in StampEventMaster.GetList(sql))
            {
                vo = EventStampVO.Create(stamp, favoriteIds.Any(id => id == stamp.Id));
                // When onlyGained is false every matching event stamp is returned, gained or not.
                if (!onlyGained || vo.IsGained)
                {
                    yield return vo;
                }
            }
        }
    }
}

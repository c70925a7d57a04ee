/*
 * Builds the view data for one received login bonus. The constructor takes the title and
 * description from the bonus master found by the VO's id, and the background and received day from
 * the VO. It then loads that bonus's reward rows sorted by day. Each row becomes a nested ItemInfo
 * that compares its own day with the received day to mark it as taken on an earlier day or today.
 * Item names and default thumbnails come from an ItemVO made from the row's item id and amount.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace Product.View.Model
{
    /// <summary>
    /// ログインボーナス情報クラス
    /// 受け取ったログインボーナス1件分の、タイトル・説明・背景と日ごとの報酬一覧
    /// </summary>
    public class LoginBonusInfo
    {
        /// <summary>
        /// ログインボーナスの1日分の報酬
        /// </summary>
        public class ItemInfo
        {
            public ItemInfo(LoginBonusItemMaster master, int receivedDay)
            {
                // The ItemVO is made only to read the name and default thumbnail of the row's item
                // master id.
                var item = new ItemVO(master.ItemMId, master.Amount);
                Day = master.Day;
                DayText = master.Day.ToString();
                Name = item.Name;
                // A custom thumbnail in the bonus row wins over the item's own thumbnail.
                ThumbnailAssetPath = string.IsNullOrEmpty(master.CustomThumbnailAssetPath) ? item.ThumbnailAssetPath : master.CustomThumbnailAssetPath;
                Amount = master.Amount;
                // Uses the same localized quantity format as the outer ItemInfo.AmountText, with
                // the row's amount filled in.
                AmountText = string.Format(Localizer.Localize("UI_PARAM_ITEM_QUANTITY"), master.Amount);
                // Worked example: with receivedDay 3, the day 1 and day 2 rows are already
                // received and the day 3 row is today's. Day 4 and later rows have both flags
                // false.
                IsAlreadyReceived = master.Day < receivedDay;
                IsTodayReceived = master.Day == receivedDay;
            }

            /// <summary>
            /// 何日目の報酬か
            /// </summary>
            public int Day { get; private set; }

            /// <summary>
            /// 日数の表示
            /// </summary>
            public string DayText { get; private set; }

            /// <summary>
            /// アイテム名
            /// </summary>
            public string Name { get; private set; }

            /// <summary>
            /// サムネイルのアセットパス
            /// </summary>
            public string ThumbnailAssetPath { get; private set; }

            /// <summary>
            /// 報酬数
            /// </summary>
            public int Amount { get; private set; }

            /// <summary>
            /// 報酬数の表示
            /// </summary>
            public string AmountText { get; private set; }

            /// <summary>
            /// 前日までに受け取り済みか
            /// </summary>
            public bool IsAlreadyReceived { get; private set; }

            /// <summary>
            /// 今日受け取った報酬か
            /// </summary>
            public bool IsTodayReceived { get; private set; }
        }

        public LoginBonusInfo(LoginBonusVO vo)
        {
            // Title and description come from the master table, not from the VO.
            var master = LoginBonusMaster.Get(vo.Id);
            Id = vo.Id;
            Title = master.Name;
            Description = master.Description;
            BackgroundAssetPath = vo.BackgroundAssetPath;
            ReceivedDay = vo.ReceivedDay;
            // The query keeps only rows of this bonus id and orders them by day, so Items is in
            // ascending day order.
            Items = LoginBonusItemMaster.GetList(string.Format("WHERE login_bonus_m_id={0} ORDER BY day", vo.Id))
                .Select(m => new ItemInfo(m, vo.ReceivedDay))
                .ToList();
        }

        /// <summary>
        /// ログインボーナスID
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// タイトル
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// 説明
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// 背景のアセットパス
        /// </summary>
        public string BackgroundAssetPath { get; private set; }

        /// <summary>
        /// 今日受け取ったのが何日目か
        /// </summary>
        public int ReceivedDay { get; private set; }

        /// <summary>
        /// 日ごとの報酬 (日の昇順)
        /// </summary>
        public IList<ItemInfo> Items { get; private set; }
    }
}

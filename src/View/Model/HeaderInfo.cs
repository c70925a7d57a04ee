using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ヘッダーの表示情報
    /// 値は読むたびに UserDM から取るので、同じインスタンスで最新の状態を表示できる
    /// </summary>
    public class HeaderInfo
    {
        /// <summary>
        /// レベル
        /// </summary>
        public string Level { get { return UserDM.Level.ToString(); } }

        /// <summary>
        /// スタミナ (現在値/最大値)
        /// </summary>
        public string Stamina { get { return string.Format("{0}/{1}", UserDM.Stamina, UserDM.MaxStamina); } }

        /// <summary>
        /// 次にスタミナが回復するまでの時間 (最大値に達しているときは空)
        /// </summary>
        public string NextRepaireStaminaAt
        {
            get
            {
                var rest = UserDM.NextRepaireStaminaAt;
                return rest > 0 ? TimeUtil.ConverToRestTime(rest) : string.Empty;
            }
        }

        /// <summary>
        /// コイン
        /// </summary>
        public string Coin { get { return UserDM.Coin.ToString(); } }

        /// <summary>
        /// 魔法石 (有償と無償の合計)
        /// </summary>
        public string Money { get { return UserDM.Money.ToString(); } }

        /// <summary>
        /// 現在時刻 (HH:mm)
        /// </summary>
        public string Now { get { return TimeUtil.ConvertToHeaderTime(Clock.Now()); } }

        /// <summary>
        /// 現在のレベル内の経験値
        /// </summary>
        public int LevelExp { get { return UserDM.LevelExp; } }

        /// <summary>
        /// 次のレベルまでに必要な経験値
        /// </summary>
        public int NextLevelExp { get { return UserDM.NextLevelExp; } }

        /// <summary>
        /// メニューに新しい内容 (新しいタグ) があるか
        /// </summary>
        public bool ExistNewContents { get { return UserDM.ExistNewTag; } }
    }
}

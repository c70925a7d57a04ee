using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// Turns a user status record into level, in-level experience, experience span to the next
    /// level, stamina and cost, using the user level master rows for the current and next level.
    /// </summary>
    public class UserStatusVO
    {
        /// <summary>
        /// ユーザー統計
        /// </summary>
        public UserStatusVO(UserStatus userStatus)
        {
            this.Lv = userStatus.Level;

            // ユーザーマスター
            var master = Private.UserLevelMaster.Get(this.Lv);
            // A missing next-level row marks the top level; NextExp is then 0.
            var nextMaster = Private.UserLevelMaster.Get(this.Lv + 1);
            var isMax = nextMaster == null;


            // 経験値関係
            var currentExp = userStatus.LevelExp;
            var currentMasterExp = master.Exp;
            var nextMasterExp = nextMaster == null ?  0 : nextMaster.Exp;


            // LevelExp is treated as cumulative, e.g. LevelExp 530 with a level threshold of 500
            // gives Exp 30. The current-level row must exist, or reading master.Exp fails.
            this.Exp = currentExp - currentMasterExp;
            this.NextExp = isMax ? 0 : nextMasterExp - currentMasterExp;

            // スタミナ周り
            this.MaxStamina = master.Stamina;
            this.Cost = master.Cost;
            // GvgCost is always 0 here, whatever the status record holds.
            this.GvgCost = 0;

        }

        public int Lv { get; private set; }
        public int Exp { get; private set; }
        public int NextExp { get; private set; }
        public int MaxStamina { get; private set; }
        public int Cost { get; private set; }
        public int GvgCost { get; private set; }

    }
}

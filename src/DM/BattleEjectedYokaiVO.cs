/*
 * One yokai sent out in battle: its card, the attack type it uses and an intimacy value. The
 * intimacy starts at 0 and is set later through UpdateImtimacy. ToSerializableObject sends the
 * card's Id, the attack type and the current intimacy.
 */
namespace Product.DM
{
    /// <summary>
    /// バトルで出撃中の選抜妖怪一体ぶんの情報（妖怪と親密度）
    /// </summary>
    public class BattleEjectedYokaiVO
    {
        public BattleEjectedYokaiVO(MyYokaiCardVO yokaiCardVO, BattleYokaiAttackType attackType)
        {
            this.CardVO = yokaiCardVO;
            // IsEvolution is copied once here, so it does not follow later changes to the card; a
            // null card throws on this line.
            this.IsEvolution = yokaiCardVO.IsEvolution;
            this.AttackType = attackType;
            this.Intimacy = 0;
        }

        /**
         * 妖怪VO
         */
        public MyYokaiCardVO CardVO
        {
            get;
            private set;
        }

        /**
        * 攻撃に使用する力の種類
        */
        public BattleYokaiAttackType AttackType
        {
            get;
            private set;
        }

        /**
         * 親密度
         * クエスト終了時に確定する
         */
        public int Intimacy
        {
            get;
            private set;
        }

        /**
         * 進化している
         */
        public bool IsEvolution
        {
            get;
            private set;
        }

        /*
         * 常時入手可能な親密度がある
         */
        public bool HasIntimacy { get { return this.Intimacy > 0; } }

        /// <summary>
        /// Replaces the stored intimacy rather than adding to it, so calling with 3 and then 2
        /// leaves 2. A value of 0 or below makes HasIntimacy false.
        /// </summary>
        public void UpdateImtimacy(int additionalIntimacy)
        {
            this.Intimacy = additionalIntimacy;
        }

        public virtual Private.EjectedYokaiCardData ToSerializableObject()
        {
            return new Private.EjectedYokaiCardData(
                this.CardVO.Id,
                this.AttackType,
                this.Intimacy);
        }
    }
}

/*
 * Builds read-only views of yokai cards using the same scheme as the student cards. The level
 * comes from total exp via the yokai level master, stats are interpolated between master min and
 * max values, and rarity-indexed lists give strengthening, limit-break and evolution costs. A
 * yokai card has exactly one quest skill and no intimacy. MyYokaiCardVO wraps an owned card
 * record, adding its id, a deck-membership snapshot and id/skill-level filtering ahead of the base
 * matching.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.DM
{
    /// <summary>
    /// QuestParameter
    /// </summary>
    public class YokaiCardVO : CardBaseVO
    {
        /// <summary>
        /// Master row supplying id, name, rarity, cost, stat ranges, the single skill id and the
        /// evolution target.
        /// </summary>
        protected Private.YokaiCardMaster master;

        /// <summary>
        /// Level row with the highest exp threshold not above the card's total exp.
        /// </summary>
        protected Private.YokaiCardLvMaster currentLvMaster;

        /// <summary>
        /// Row for the following level; may be absent at the top level, so NextExp guards with
        /// IsLvMax.
        /// </summary>
        protected Private.YokaiCardLvMaster nextLvMaster;

        public override int CardMId
        {
            get { return master.Id; }
        }

        /// <summary>
        /// name of Equipment
        /// </summary>
        public override string Name
        {
            get { return master.Name; }
        }

        public override int CharacterMId
        {
            get
            {
                return master.CharacterMId;
            }
        }

        /// <summary>
        /// HP of Equipment
        /// </summary>
        public int MaxHp
        {
            get { return this.LerpForLv(master.HpMin, master.HpMax); }
        }

        /// <summary>
        /// Rarify of Equipment 
        /// </summary>
        public override int Rare
        {
            get { return master.Rare; }
        }

        /// <summary>
        /// Attack Power of Equipment 
        /// </summary>
        public override int Offense
        {
            get { return this.LerpForLv(master.OffenseMin, master.OffenseMax); }
        }

        /// <summary>
        /// Defence of Equipment 
        /// </summary>
        public override int Defence
        {
            get { return this.LerpForLv(master.DefenceMin, master.DefenceMax); }
        }

        /// <summary>
        /// QuestSkillMasterをゲットしてくる。
        /// </summary>
        public QuestSkillVO QuestSkillVO { get; private set; }

        /// <summary>
        /// スキルを持つ
        /// </summary>
        public override List<QuestSkillVO> QuestSkills
        {
            get
            {

                // Always a one-element list; unlike student cards there is no null filtering,
                // since the constructor always builds the skill with new.
                return new List<QuestSkillVO>() { this.QuestSkillVO };
            }
        }

        protected override List<Func<int>> StrengthenCoinRareFuncs
        {
            get
            {
                return StrengthenCoinRareFuncsDefine;
            }
        }

        /// <summary>
        /// Index equals rarity, with a null at index 0 and rarities 1 to 5 after it; AppParameter
        /// is read at each invoke.
        /// </summary>
        private readonly static List<Func<int>> StrengthenCoinRareFuncsDefine = new List<Func<int>>()
        {
            null,
            () => AppParameter.StrengthenYokaiCoinRare1,
            () => AppParameter.StrengthenYokaiCoinRare2,
            () => AppParameter.StrengthenYokaiCoinRare3,
            () => AppParameter.StrengthenYokaiCoinRare4,
            () => AppParameter.StrengthenYokaiCoinRare5,
        };

        protected override List<Func<int>> StrengthenExpRareFuncs
        {
            get
            {
                return StrengthenExpRareFuncsDefine;
            }
        }

        private readonly static List<Func<int>> StrengthenExpRareFuncsDefine = new List<Func<int>>()
        {
            null,
            () => AppParameter.StrengthenYokaiExpRare1,
            () => AppParameter.StrengthenYokaiExpRare2,
            () => AppParameter.StrengthenYokaiExpRare3,
            () => AppParameter.StrengthenYokaiExpRare4,
            () => AppParameter.StrengthenYokaiExpRare5
        };

        protected override List<Func<int>> StrengthenSkillCoinRareFuncs
        {
            get
            {
                return StrengthenSkillCoinRareFuncsDefine;
            }
        }

        private readonly static List<Func<int>> StrengthenSkillCoinRareFuncsDefine = new List<Func<int>>()
        {
            null,
            () => AppParameter.StrengthenYokaiSkillCoinRare1,
            () => AppParameter.StrengthenYokaiSkillCoinRare2,
            () => AppParameter.StrengthenYokaiSkillCoinRare3,
            () => AppParameter.StrengthenYokaiSkillCoinRare4,
            () => AppParameter.StrengthenYokaiSkillCoinRare5
        };

        /// <summary>
        /// Used directly by LimitBreakCoinAmount, indexed by Rare, which must be 1 to 5 because
        /// index 0 is null.
        /// </summary>
        private readonly static List<Func<int>> LimitBreakCostFuncsDefine = new List<Func<int>>()
        {
            null,
            () => AppParameter.LimitBreakYokaiCostRare1,
            () => AppParameter.LimitBreakYokaiCostRare2,
            () => AppParameter.LimitBreakYokaiCostRare3,
            () => AppParameter.LimitBreakYokaiCostRare4,
            () => AppParameter.LimitBreakYokaiCostRare5
        };

        protected override List<Func<int>> EvolutionCoinFuncs
        {
            get
            {
                return EvolutionCoinFuncsDefine;
            }
        }

        /// <summary>
        /// Covers rarities 1 to 4 only.
        /// </summary>
        private readonly static List<Func<int>> EvolutionCoinFuncsDefine = new List<Func<int>>()
        {
            null,
            () => AppParameter.EvolutionYokaiCostRarity1,
            () => AppParameter.EvolutionYokaiCostRarity2,
            () => AppParameter.EvolutionYokaiCostRarity3,
            () => AppParameter.EvolutionYokaiCostRarity4
        };

        /// <summary>
        /// nextExp
        /// </summary>
        public override int NextExp
        {
            get
            {
                // Span between the next and current level thresholds, e.g. 400 minus 300 gives
                // 100; 0 at the top level.
                return IsLvMax ? 0 : nextLvMaster.Exp - currentLvMaster.Exp;
            }
        }

        /// <summary>
        /// cost of use of Equipment
        /// </summary>
        public override int Cost
        {
            get { return master.Cost; }
        }

        protected override int StrengthenCoinCostRate
        {
            get
            {
                return AppParameter.StrengthenYokaiCoinCostRate;
            }
        }

        protected override int StrengthenCoinLvRate
        {
            get
            {
                return AppParameter.StrengthenYokaiCoinLvRate;
            }
        }

        protected override int StrengthenSkillCoinCostRate
        {
            get
            {
                return AppParameter.StrengthenYokaiSkillCoinCostRate;
            }
        }

        protected override int HighRareForStrengthenTarget
        {
            get
            {
                return AppParameter.YokaiHighRareForStrengthen;
            }
        }

        protected override int HighRareForSellTarget
        {
            get
            {
                return AppParameter.YokaiHighRareForSell;
            }
        }

        public override int LimitBreakCoinAmount
        {
            get
            {
                return LimitBreakCostFuncsDefine[Rare]();
            }
        }

        public YokaiCardVO(int yokaiCardMId, int exp = 0, int limitBreakCount = 0, int questSkillLv = 1, long createdAt = 0) :
            this(Private.YokaiCardMaster.Get(yokaiCardMId), exp, limitBreakCount, questSkillLv, createdAt)
        {
        }

        /// <summary>
        /// Exp is total experience; a level row with exp at or below it must exist, or the [0]
        /// index on the query result throws.
        /// </summary>
        public YokaiCardVO(Private.YokaiCardMaster master, int exp = 0, int limitBreakCount = 0, int questSkillLv = 1, long createdAt = 0) : base(createdAt)
        {
            this.master = master;

            // --- Exp周り(Lv)
            this.currentLvMaster = Private.YokaiCardLvMaster.GetList(string.Format("WHERE exp <= {0} ORDER BY exp DESC LIMIT 1", exp))[0];
            this.nextLvMaster = Private.YokaiCardLvMaster.Get(this.currentLvMaster.Lv + 1);

            this.Lv = this.currentLvMaster.Lv;
            // Experience inside the current level; total exp 350 with a level threshold of 300
            // gives 50.
            this.Exp = exp - this.currentLvMaster.Exp;

            // --- 他のパラメータの設定
            this.TotalExp = exp;
            this.LimitBreakCount = limitBreakCount;
            // True when another yokai master names this card as its evolution result, i.e. this
            // card is an evolved form.
            this.IsEvolution = 0 < Private.YokaiCardMaster.GetList(string.Format("WHERE yokai_card_m_id_after_evolution = {0} LIMIT 1", this.CardMId)).Count;
            this.IsSettingEvolutionCardMId = master.YokaiCardMIdAfterEvolution != null;
            // 0 means no evolution target; check IsSettingEvolutionCardMId instead of testing this
            // value.
            this.AfterEvolutionCardMId = this.IsSettingEvolutionCardMId ? master.YokaiCardMIdAfterEvolution.Value : 0;

            // Quest Scope.
            this.QuestSkillVO = new QuestSkillVO(Private.QuestSkillMaster.Get(this.master.QuestSkill1MId), questSkillLv);

        }

    }


    /// <summary>
    /// An owned yokai card built from the stored YokaiCard record; the record id gives identity for
    /// exclusion filters and deck checks.
    /// </summary>
    public class MyYokaiCardVO : YokaiCardVO
    {
        protected Private.YokaiCard card;

        public MyYokaiCardVO(Private.YokaiCard card) : base(
            Private.YokaiCardMaster.Get(card.YokaiCardMId),
            card.Exp,
            card.LimitBreakCount,
            card.QuestSkillLv,
            card.CreatedAt)
        {
            this.card = card;

            // Deck membership is read once at construction and not refreshed afterwards.
            this.IsInDeck = DeckDM.IsYokaiInDeck(card.Id);

        }

        /// <summary>
        /// Returns null for a null id or for an id not present in the player's yokai collection.
        /// </summary>
        public static MyYokaiCardVO Create(long? id)
        {
            if (id == null)
            {
                return null;
            }

            var yokaiList = Private.DataStore.Instance.CharacterData.Yokais;
            if (yokaiList.ContainsKey(id.Value))
            {
                return new MyYokaiCardVO(yokaiList[id.Value]);
            }
            return null;
        }

        public long Id
        {
            get
            {
                return this.card.Id;
            }
        }

        public bool IsInDeck { get; private set; }

        /// <summary>
        /// A null ExcludeCardIds counts as an empty list. A listed record id rejects the card. With
        /// OnlySkillLv1 set, a skill level above 1 also rejects it. Otherwise the base rules
        /// decide.
        /// </summary>
        public override bool IsMatch(CardListRequestVO request)
        {
            var filter = request.ExcludeCardIds ?? new List<long>();
            if (filter.Any(id => id == this.Id))
            {
                return false;
            }
            if ((request.FilterType & CardFilterType.OnlySkillLv1) != CardFilterType.None)
            {
                if (this.QuestSkills.Any(q => q != null && 1 < q.Lv))
                {
                    return false;
                }
            }

            return base.IsMatch(request);
        }
    }
}

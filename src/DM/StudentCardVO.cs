/*
 * Builds read-only views of student cards from master data. StudentCardVO finds the card's level
 * from total experience using the level master table. It takes stats by interpolating master
 * min/max values for that level and rarity-indexed cost tables. It also builds up to three quest
 * skills, and reads intimacy from the album data in the shared DataStore. MyStudentCardVO wraps
 * one owned card record. It adds its id and deck membership, and filters by excluded ids and skill
 * level before the base matching rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.DM
{
    public class StudentCardVO : CardBaseVO
    {
        /// <summary>
        /// Master row for this card; CardMId, name, rarity, cost, stat ranges, skill ids and
        /// evolution target all come from it.
        /// </summary>
        protected Private.StudentCardMaster master;

        /// <summary>
        /// Level row whose exp threshold is the highest one not above the card's total exp.
        /// </summary>
        protected Private.StudentCardLvMaster currentLvMaster;

        /// <summary>
        /// Level row for Lv + 1; may be null at the top level, which is why NextExp checks IsLvMax
        /// before using it.
        /// </summary>
        protected Private.StudentCardLvMaster nextLvMaster;

        public override int CardMId
        {
            get { return master.Id; }
        }

        public override int CharacterMId
        {
            get
            {
                return master.CharacterMId;
            }
        }

        /// <summary>
        /// name of Equipment
        /// </summary>
        public override string Name
        {
            get { return master.Name; }
        }

        /// <summary>
        /// HP of Equipment
        /// </summary>
        public virtual int MaxHp
        {
            // Like Offense and Defence, interpolates between the master's min and max values
            // through the base class LerpForLv for the current level.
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

        protected override List<Func<int>> StrengthenCoinRareFuncs
        {
            get
            {
                return StrengthenCoinRareFuncsDefine;
            }
        }

        /// <summary>
        /// Indexed by rarity: index 0 is null and indexes 1 to 5 give the value for that rarity.
        /// Each entry reads AppParameter when invoked, so changes to the parameters show up without
        /// rebuilding the list.
        /// </summary>
        private readonly static List<Func<int>> StrengthenCoinRareFuncsDefine = new List<Func<int>>()
        {
            null,
            () => AppParameter.StrengthenStudentCoinRare1,
            () => AppParameter.StrengthenStudentCoinRare2,
            () => AppParameter.StrengthenStudentCoinRare3,
            () => AppParameter.StrengthenStudentCoinRare4,
            () => AppParameter.StrengthenStudentCoinRare5,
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
            () => AppParameter.StrengthenStudentExpRare1,
            () => AppParameter.StrengthenStudentExpRare2,
            () => AppParameter.StrengthenStudentExpRare3,
            () => AppParameter.StrengthenStudentExpRare4,
            () => AppParameter.StrengthenStudentExpRare5,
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
            () => AppParameter.StrengthenStudentSkillCoinRare1,
            () => AppParameter.StrengthenStudentSkillCoinRare2,
            () => AppParameter.StrengthenStudentSkillCoinRare3,
            () => AppParameter.StrengthenStudentSkillCoinRare4,
            () => AppParameter.StrengthenStudentSkillCoinRare5,
        };

        /// <summary>
        /// Read directly by LimitBreakCoinAmount with Rare as the index, not through an overridable
        /// property.
        /// </summary>
        private readonly static List<Func<int>> LimitBreakCostFuncsDefine = new List<Func<int>>()
        {
            null,
            () => AppParameter.LimitBreakStudentCostRare1,
            () => AppParameter.LimitBreakStudentCostRare2,
            () => AppParameter.LimitBreakStudentCostRare3,
            () => AppParameter.LimitBreakStudentCostRare4,
            () => AppParameter.LimitBreakStudentCostRare5,
        };

        protected override List<Func<int>> EvolutionCoinFuncs
        {
            get
            {
                return EvolutionCoinFuncsDefine;
            }
        }

        /// <summary>
        /// Has entries only for rarities 1 to 4, so a rarity 5 card has no entry in this list.
        /// </summary>
        private readonly static List<Func<int>> EvolutionCoinFuncsDefine = new List<Func<int>>()
        {
            null,
            () => AppParameter.EvolutionStudentCostRarity1,
            () => AppParameter.EvolutionStudentCostRarity2,
            () => AppParameter.EvolutionStudentCostRarity3,
            () => AppParameter.EvolutionStudentCostRarity4,
        };

        public override int NextExp
        {
            get
            {
                // Experience still needed inside the current level, e.g. thresholds 100 and 250
                // give 150 regardless of how far into the level the card is.
                return IsLvMax ? 0 : nextLvMaster.Exp - currentLvMaster.Exp;
            }
        }

        /// <summary>
        /// Intimacy
        /// </summary>
        public int Intimacy { get; private set; }

        public int MaxIntimacy
        {
            get
            {
                return AppParameter.MaxIntimacy;
            }
        }

        public bool IsMaxIntimacy
        {
            get
            {
                // True once intimacy reaches or passes AppParameter.MaxIntimacy.
                return MaxIntimacy <= Intimacy;
            }

        }

        /// <summary>
        /// cost of use of Equipment
        /// </summary>
        public override int Cost
        {
            get { return master.Cost; }
        }

        // ------------------ Quest Scope --------------------
        /// <summary>
        /// QuestSkillMasterをゲットしてくる。
        /// </summary>
        public QuestSkillVO QuestSkill1VO { get; private set; }
        public QuestSkillVO QuestSkill2VO { get; private set; }
        public QuestSkillVO QuestSkill3VO { get; private set; }

        /// <summary>
        /// スキルを持つ。
        /// </summary>
        public override List<QuestSkillVO> QuestSkills
        {
            get
            {
                // A skill slot holds null when QuestSkillVO.Create returns null, and such slots
                // are dropped. The list can therefore have zero to three entries, in slot order.
                var ret = new QuestSkillVO[] { QuestSkill1VO, QuestSkill2VO, QuestSkill3VO }.Where(q => q != null);
                return ret.ToList();
            }
        }


        /// <summary>
        /// Compares the profile's card master id with this card's master id, so every owned copy of
        /// the same card master reports true. It returns false whenever the profile character type
        /// is not Student.
        /// </summary>
        public bool IsProfileIcon
        {
            get
            {
                var profile = Private.DataStore.Instance.UserData.Profile;
                // プロフィール画像設定なら
                if (profile.ProfileCharacterType != CharacterType.Student)
                {
                    return false;
                }

                // プロフィール画像設定中じゃなかったらここから先 return false;
                return profile.ProfileCardMId == master.Id;
            }
        }

        protected override int StrengthenCoinCostRate
        {
            get
            {
                return AppParameter.StrengthenStudentCoinCostRate;
            }
        }

        protected override int StrengthenCoinLvRate
        {
            get
            {
                return AppParameter.StrengthenStudentCoinLvRate;
            }
        }

        protected override int StrengthenSkillCoinCostRate
        {
            get
            {
                return AppParameter.StrengthenStudentSkillCoinCostRate;
            }
        }

        protected override int HighRareForStrengthenTarget
        {
            get
            {
                return AppParameter.StudentHighRareForStrengthen;
            }
        }

        protected override int HighRareForSellTarget
        {
            get
            {
                return AppParameter.StudentHighRareForSell;
            }
        }

        public override int LimitBreakCoinAmount
        {
            get
            {
                // Rare must be between 1 and 5: index 0 holds null, so rarity 0 would throw on
                // invoke, and larger values fall outside the list.
                return LimitBreakCostFuncsDefine[Rare]();
            }
        }

        public StudentCardVO EvolutionCard
        {
            get
            {
                // Builds a new unowned VO on every read, with exp 0, no limit breaks and skill
                // levels 1. It returns null when the master has no evolution target.
                if (IsSettingEvolutionCardMId)
                {
                    return new StudentCardVO(AfterEvolutionCardMId);
                }
                return null;
            }
        }

        /// <summary>
        /// Looks up the master by id and defers to the master-based constructor.
        /// </summary>
        public StudentCardVO(int studentCardMId, int exp = 0, int limitBreakCount = 0, int questSkill1Lv = 1, int questSkill2Lv = 1, int questSkill3Lv = 1, long createdAt = 0) :
            this(Private.StudentCardMaster.Get(studentCardMId), exp, limitBreakCount, questSkill1Lv, questSkill2Lv, questSkill3Lv, createdAt)
        {
        }

        /// <summary>
        /// The exp argument is total accumulated experience, not experience within a level. The
        /// level master must contain a row with exp at or below it, or indexing the empty result
        /// with [0] throws.
        /// </summary>
        public StudentCardVO(Private.StudentCardMaster master, int exp = 0, int limitBreakCount = 0, int questSkill1Lv = 1, int questSkill2Lv = 1, int questSkill3Lv = 1, long createdAt = 0) : base(createdAt)
        {
            this.master = master;

            // --- Exp周り(Lv)
            this.currentLvMaster = Private.StudentCardLvMaster.GetList(string.Format("WHERE exp <= {0} ORDER BY exp DESC LIMIT 1", exp))[0];
            // Fetched before Lv is set so NextExp can later subtract thresholds; at the top level
            // this lookup may give no row.
            this.nextLvMaster = Private.StudentCardLvMaster.Get(this.currentLvMaster.Lv + 1);

            this.Lv = this.currentLvMaster.Lv;
            // Experience within the level. For example, with thresholds 0, 100 and 250 and total
            // exp 180, the row at 100 is chosen and Exp becomes 80.
            this.Exp = exp - this.currentLvMaster.Exp;

            // --- 他のパラメータの設定
            var albums = Private.DataStore.Instance.CharacterData.StudentCardAlbums;
            // Intimacy comes from the player's album entry for this card master, or 0 when no
            // entry exists.
            this.Intimacy = albums.ContainsKey(this.CardMId) ? albums[this.CardMId].Intimacy :0;
            this.TotalExp = exp;
            this.LimitBreakCount = limitBreakCount;
            // True when some other card master names this card as its evolution result, meaning
            // this card is itself an evolved form.
            this.IsEvolution = 0 < Private.StudentCardMaster.GetList(string.Format("WHERE student_card_m_id_after_evolution = {0} LIMIT 1", this.CardMId)).Count;
            this.IsSettingEvolutionCardMId = master.StudentCardMIdAfterEvolution != null;
            // AfterEvolutionCardMId is 0 when no evolution target is set; EvolutionCard relies on
            // IsSettingEvolutionCardMId rather than this 0.
            this.AfterEvolutionCardMId = this.IsSettingEvolutionCardMId ? master.StudentCardMIdAfterEvolution.Value : 0;

            // --- Quest Scope
            this.QuestSkill1VO = QuestSkillVO.Create(this.master.QuestSkill1MId, questSkill1Lv);
            this.QuestSkill2VO = QuestSkillVO.Create(this.master.QuestSkill2MId, questSkill2Lv);
            this.QuestSkill3VO = QuestSkillVO.Create(this.master.QuestSkill3MId, questSkill3Lv);
        }
    }


    /// <summary>
    /// A card the player owns: all card parameters come from the stored StudentCard record, and its
    /// record id is kept for identity and deck checks.
    /// </summary>
    public class MyStudentCardVO : StudentCardVO
    {
        private Private.StudentCard card;

        public MyStudentCardVO(Private.StudentCard card) : base(
            Private.StudentCardMaster.Get(card.StudentCardMId),
            card.Exp,
            card.LimitBreakCount,
            card.QuestSkill1Lv,
            card.QuestSkill2Lv,
            card.QuestSkill3Lv,
            card.CreatedAt)
        {
            this.card = card;

            // Deck membership is checked once here, so the value does not follow later deck edits
            // on this instance.
            this.IsInDeck = DeckDM.IsStudentInDeck(card.Id);

        }

        /// <summary>
        /// Returns null for a null id or for an id missing from the player's student collection in
        /// the DataStore.
        /// </summary>
        public static MyStudentCardVO Create(long? id)
        {
            if (id == null)
            {
                return null;
            }

            var studentList = Private.DataStore.Instance.CharacterData.Students;
            if (studentList.ContainsKey(id.Value))
            {
                return new MyStudentCardVO(studentList[id.Value]);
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
        /// Rejects the card if its record id is listed in ExcludeCardIds, where a null list counts
        /// as empty. With the OnlySkillLv1 flag set, it also rejects the card if any skill is above
        /// level 1. Only then are the base class rules applied.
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

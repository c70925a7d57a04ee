/*
 * Wraps an owned student card with per-battle state. HP and SP are clamped on every assignment,
 * and a buff table keyed by buff type scales offense, defence and critical stats or marks barrier,
 * provocation and hide. The class also keeps a per-turn list of used skill ids. Create looks an
 * owned student up by id in the data store. ToSerializableObject writes the mutable battle state
 * out for saving.
 */
using UnityEngine;
using Product.DM.Private;
using System.Collections.Generic;

namespace Product.DM {
    public class BattleStudentVO : MyStudentCardVO, IBattleUnit {
        /// <summary>
        /// Indexed by Rare-1: rarity 1 and 2 start with 0 SP and rarities 3 to 5 use their
        /// parameters. A rarity outside 1..5 throws.
        /// </summary>
        private static readonly int[] InitialSpByRare = new int[] { 0, 0, AppParameter.BattleInitialSpRare3, AppParameter.BattleInitialSpRare4, AppParameter.BattleInitialSpRare5 };
        private int hp;
        private int sp;
        private int additionalIntimacy;
        private Dictionary<BattleBuffType, BattleBuffVO> buffs = new Dictionary<BattleBuffType, BattleBuffVO>();

        public BattleStudentVO(StudentCard card) : base(card) {
            this.hp = this.MaxHp;
            // HP starts full. SP goes through the property, so the initial value is clamped to [0,
            // BattleMaxSp].
            this.Sp = InitialSpByRare[this.Rare-1];
            this.additionalIntimacy = 0;
            this.IsJumpWhenClear = new CharacterBattleVO(this.CharacterMId).IsJump;
        }

		/// <summary>
		/// Returns null both for a null id and for an id not among the owned students.
		/// </summary>
		public static BattleStudentVO Create(long? id) {
			if (id == null) {
				return null;
			}

			var myStudent = DataStore.Instance.CharacterData.Students;
			if (myStudent.ContainsKey(id.Value)) {
				return new BattleStudentVO(myStudent[id.Value]);
			}
			return null;
		}
		
        public int Hp {
            get {
                return this.hp;
            }	
            set {
                // Clamps to [0, MaxHp]. For example, with MaxHp 100, setting 130 stores 100 and
                // setting -5 stores 0, which makes IsDead true.
                this.hp = Mathf.Min(Mathf.Max(value, 0), this.MaxHp);
            }
        }

        public int Sp {
            get {
                return this.sp;
            }	
            set {
                this.sp = Mathf.Min(Mathf.Max(value, 0), AppParameter.BattleMaxSp);
            }
        }

        public override int Offense { get { return CalcBuffValue(base.Offense, BattleBuffType.Offense); } }
        public override int Defence { get { return CalcBuffValue(base.Defence, BattleBuffType.Defence); } }
        public int CriticalPower { get { return CalcBuffValue(AppParameter.BattleCriticalPower, BattleBuffType.CriticalPower); } }
        public int CriticalRate { get { return CalcBuffValue(AppParameter.BattleCriticalRate, BattleBuffType.CriticalRate); } }
        /// <summary>
        /// Barrier, Provocation and Hide depend only on the key being present; their EffectValue is
        /// not read.
        /// </summary>
        public bool Barrier { get { return Buffs.ContainsKey(BattleBuffType.Barrier); } }
        public bool Provocation { get { return Buffs.ContainsKey(BattleBuffType.Provocation); } }
        public bool Hide { get { return Buffs.ContainsKey(BattleBuffType.Hide); } }
        public Dictionary<BattleBuffType, BattleBuffVO> Buffs { get { return buffs; } }
        public bool IsDead { get { return this.Hp <= 0; } }
        public bool IsJumpWhenClear { get; private set; }
        public List<int> UsedSkillMIdInThisTurn { get { return usedSkillMIdInThisTurn; } }
        private List<int> usedSkillMIdInThisTurn = new List<int>();

        public int AdditionalIntimacy {
            get {
                return additionalIntimacy;
            }
            set {
                additionalIntimacy = value;
            }
        }

        /// <summary>
        /// EffectValue is a percentage of the base value. For example, base 200 with EffectValue
        /// 150 gives 300, and the int cast truncates fractions. The dictionary allows one buff per
        /// type, so buffs of the same type cannot stack.
        /// </summary>
        private int CalcBuffValue(int baseValue, BattleBuffType buffType) {
            if (buffs.ContainsKey(buffType))
                return (int)(baseValue * (buffs[buffType].EffectValue / 100.0f));
            return baseValue;
        }

        /// <summary>データKVS保存形式に変換</summary>
        public BattleStudentStatusData ToSerializableObject() {
            // Only the id and the battle-time fields are saved. Card stats are expected to be
            // restored from the id.
            return new BattleStudentStatusData(
                this.Id,
                this.hp,
                this.sp,
                this.buffs.Values.Select(b => b.ToSerializableObject()).ToArray(),
                this.additionalIntimacy
            );
        }
    }
}

/*
 * Turns a quest skill master and a skill level into display data and level-scaled effects. The
 * constructor runs the master's four effect slots through QuestSkillEffectVO.CreateAndAdd, which
 * skips empty slots, so Effects keeps slot order and holds up to four entries. Each effect stores
 * its own min and max, and it interpolates its value from the level against
 * AppParameter.MaxSkillLv. The slot properties expose the raw master columns unchanged.
 */
using System.Collections.Generic;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM
{
    public class QuestSkillVO
    {
        private QuestSkillMaster master;

        public QuestSkillVO(QuestSkillMaster master, int lv)
        {
            this.master = master;
            Lv = lv;

            // Slots whose type is None are left out, so an index in Effects does not match a slot
            // number.
            Effects = new List<QuestSkillEffectVO>();
            QuestSkillEffectVO.CreateAndAdd(Effects, master.Effect1Type, master.Effect1Scope, master.Effect1Target,
                master.Effect1ValueMin, master.Effect1ValueMax, lv);
            QuestSkillEffectVO.CreateAndAdd(Effects, master.Effect2Type, master.Effect2Scope, master.Effect2Target,
                master.Effect2ValueMin, master.Effect2ValueMax, lv);
            QuestSkillEffectVO.CreateAndAdd(Effects, master.Effect3Type, master.Effect3Scope, master.Effect3Target,
                master.Effect3ValueMin, master.Effect3ValueMax, lv);
            QuestSkillEffectVO.CreateAndAdd(Effects, master.Effect4Type, master.Effect4Scope, master.Effect4Target,
                master.Effect4ValueMin, master.Effect4ValueMax, lv);
        }

        /// <summary>
        /// Returns null when there is no skill id, which lets callers pass optional master columns
        /// through directly.
        /// </summary>
        public static QuestSkillVO Create(int? questSkillMId, int lv)
        {
            if (!questSkillMId.HasValue)
            {
                return null;
            }

            var master = QuestSkillMaster.Get(questSkillMId.Value);
            return new QuestSkillVO(master, lv);
        }

        public int Lv { get; private set; }

        /// <summary>
        /// The level counts as maxed when it is at or above AppParameter.MaxSkillLv.
        /// </summary>
        public bool IsLvMax
        {
            get { return AppParameter.MaxSkillLv <= Lv; }
        }

        public string Name
        {
            get { return master.Name; }
        }

        public string Description
        {
            get { return master.Description; }
        }

        public int QuestSkillMId
        {
            get { return master.Id; }
        }

        public int EffectTurn
        {
            get { return master.EffectTurn; }
        }

        public string AssetPath
        {
            get { return master.AssetPath; }
        }

        public int Sp
        {
            get { return master.Sp; }
        }

        public QuestSkillEffectType Effect1Type
        {
            get { return master.Effect1Type; }
        }

        public QuestSkillEffectScope Effect1Scope
        {
            get { return master.Effect1Scope; }
        }

        public QuestSkillEffectTarget Effect1Target
        {
            get { return master.Effect1Target; }
        }

        public int Effect1ValueMin
        {
            get { return master.Effect1ValueMin; }
        }

        public int Effect1ValueMax
        {
            get { return master.Effect1ValueMax; }
        }

        public string Effect1AssetPath
        {
            get { return master.Effect1AssetPath; }
        }

        public QuestSkillEffectType Effect2Type
        {
            get { return master.Effect2Type; }
        }

        public QuestSkillEffectScope Effect2Scope
        {
            get { return master.Effect2Scope; }
        }

        public QuestSkillEffectTarget Effect2Target
        {
            get { return master.Effect2Target; }
        }

        /// <summary>
        /// Slots 2 to 4 have nullable values because those slots may be empty.
        /// </summary>
        public int? Effect2ValueMin
        {
            get { return master.Effect2ValueMin; }
        }

        public int? Effect2ValueMax
        {
            get { return master.Effect2ValueMax; }
        }

        public string Effect2AssetPath
        {
            get { return master.Effect2AssetPath; }
        }

        public QuestSkillEffectType Effect3Type
        {
            get { return master.Effect3Type; }
        }

        public QuestSkillEffectScope Effect3Scope
        {
            get { return master.Effect3Scope; }
        }

        public QuestSkillEffectTarget Effect3Target
        {
            get { return master.Effect3Target; }
        }

        public int? Effect3ValueMin
        {
            get { return master.Effect3ValueMin; }
        }

        public int? Effect3ValueMax
        {
            get { return master.Effect3ValueMax; }
        }

        public string Effect3AssetPath
        {
            get { return master.Effect3AssetPath; }
        }

        public QuestSkillEffectType Effect4Type
        {
            get { return master.Effect4Type; }
        }

        public QuestSkillEffectScope Effect4Scope
        {
            get { return master.Effect4Scope; }
        }

        public QuestSkillEffectTarget Effect4Target
        {
            get { return master.Effect4Target; }
        }

        public int? Effect4ValueMin
        {
            get { return master.Effect4ValueMin; }
        }

        public int? Effect4ValueMax
        {
            get { return master.Effect4ValueMax; }
        }

        public string Effect4AssetPath
        {
            get { return master.Effect4AssetPath; }
        }

        public List<QuestSkillEffectVO> Effects { get; private set; }
    }

    /// <summary>
    /// One active effect of a skill at a given level.
    /// </summary>
    public class QuestSkillEffectVO
    {
        private int effectValueMin;
        private int effectValueMax;

        public QuestSkillEffectVO(QuestSkillEffectType effectType, QuestSkillEffectScope scope,
            QuestSkillEffectTarget target, int effectValueMin, int effectValueMax, int lv = 1)
        {
            EffectType = effectType;
            Scope = scope;
            this.effectValueMin = effectValueMin;
            this.effectValueMax = effectValueMax;
            Target = target;
            Lv = lv;
        }

        /// <summary>
        /// Adds nothing for QuestSkillEffectType.None. Any other type requires both values to be
        /// present, because .Value throws on a null.
        /// </summary>
        public static void CreateAndAdd(List<QuestSkillEffectVO> effectList, QuestSkillEffectType effectType,
            QuestSkillEffectScope scope,
            QuestSkillEffectTarget target, int? effectValueMin, int? effectValueMax, int lv = 1)
        {
            if (effectType == QuestSkillEffectType.None)
            {
                return;
            }

            effectList.Add(new QuestSkillEffectVO(effectType, scope, target, effectValueMin.Value, effectValueMax.Value,
                lv));
        }

        public QuestSkillEffectType EffectType { get; private set; }

        public QuestSkillEffectScope Scope { get; private set; }

        public QuestSkillEffectTarget Target { get; private set; }

        public int Lv { get; private set; }

        /// <summary>
        /// Linear scaling from min at level 1 to max at MaxSkillLv, truncated to an int. For
        /// example, with MaxSkillLv 10, min 100, max 190 and Lv 4, t = 3/9 gives 130. Mathf.Lerp
        /// clamps t, so levels above the max give the max.
        /// </summary>
        public int EffectValue
        {
            get { return (int) Mathf.Lerp(effectValueMin, effectValueMax, (Lv - 1f) / (AppParameter.MaxSkillLv - 1f)); }
        }
    }
}

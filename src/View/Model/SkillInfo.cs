/*
 * Turns a quest skill record into view data. SkillInfo copies the skill's name, cost, level and
 * turn count and unpacks the record's four numbered effect field groups into a fixed array of
 * SkillEffectInfo. Whether the skill can be used is decided by the caller and stored as given.
 * SkillInfo.Create maps a null record to null, so skill arrays built from it may hold null
 * entries.
 */
using Product.DM;

namespace Product.View.Model
{
    public class SkillInfo
    {
        public int Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public string IconAssetPath { get; private set; }
        public int UseSp { get; private set; }
        public int Lv { get; private set; }
        public int EffectTurn { get; private set; }
        /// <summary>
        /// Set from the caller's argument; nothing here checks Sp or per-turn use.
        /// </summary>
        public bool CanUse { get; private set; }

        public SkillEffectInfo[] EffectInfos { get; private set; }

        private SkillInfo(QuestSkillVO vo, bool canUse)
        {
            Id = vo.QuestSkillMId;
            Name = vo.Name;
            Description = vo.Description;
            IconAssetPath = vo.AssetPath;
            UseSp = vo.Sp;
            Lv = vo.Lv;
            EffectTurn = vo.EffectTurn;
            // The array always has four entries in Effect1 to Effect4 order, and
            // SkillEffectInfo.Create never returns null. Slots the record leaves empty still get
            // an object, so tell them apart by their fields, not by null.
            EffectInfos = new SkillEffectInfo[]
            {
                SkillEffectInfo.Create(vo.Effect1Type, vo.Effect1Target, vo.Effect1Scope, vo.Effect1ValueMin, vo.Effect1ValueMax, vo.Effect1AssetPath),
                SkillEffectInfo.Create(vo.Effect2Type, vo.Effect2Target, vo.Effect2Scope, vo.Effect2ValueMin, vo.Effect2ValueMax, vo.Effect2AssetPath),
                SkillEffectInfo.Create(vo.Effect3Type, vo.Effect3Target, vo.Effect3Scope, vo.Effect3ValueMin, vo.Effect3ValueMax, vo.Effect3AssetPath),
                SkillEffectInfo.Create(vo.Effect4Type, vo.Effect4Target, vo.Effect4Scope, vo.Effect4ValueMin, vo.Effect4ValueMax, vo.Effect4AssetPath),
            };
            CanUse = canUse;
        }

        /// <summary>
        /// A null record gives null rather than an object, which is why the students' Skills arrays
        /// can hold null slots.
        /// </summary>
        public static SkillInfo Create(QuestSkillVO vo, bool canUse)
        {
            if (vo == null)
            {
                return null;
            }

            return new SkillInfo(vo, canUse);
        }
    }

    public class SkillEffectInfo
    {
        public QuestSkillEffectType EffectType { get; private set; }
        public QuestSkillEffectTarget EffectTarget { get; private set; }
        public QuestSkillEffectScope EffectScope { get; private set; }
        /// <summary>
        /// Nullable, so a missing minimum or maximum stays null instead of becoming 0.
        /// </summary>
        public int? EffectValueMin { get; private set; }
        public int? EffectValueMax { get; private set; }
        public string AssetPath { get; private set; }

        private SkillEffectInfo(
            QuestSkillEffectType effectType,
            QuestSkillEffectTarget effectTarget, 
            QuestSkillEffectScope effectScope,
            int? valueMin,
            int? valueMax,
            string assetPath
        )
        {
            EffectType = effectType;
            EffectTarget = effectTarget;
            EffectScope = effectScope;
            EffectValueMin = valueMin;
            EffectValueMax = valueMax;
            AssetPath = assetPath;
        }

        /// <summary>
        /// Unlike SkillInfo.Create, this has no null input to reject; it always builds a new object
        /// from the values passed in.
        /// </summary>
        public static SkillEffectInfo Create(
            QuestSkillEffectType effectType,
            QuestSkillEffectTarget effectTarget, 
            QuestSkillEffectScope effectScope,
            int? valueMin,
            int? valueMax,
            string assetPath
        )
        {
            return new SkillEffectInfo(effectType, effectTarget, effectScope, valueMin, valueMax, assetPath);
        }
    }
}

/*
 * Builds the view data for one student in battle from a BattleStudentVO. The stats, skills, buffs,
 * asset paths and five groups of voice clips are all read once in the constructor, so later
 * changes to the VO do not show up here. The one exception is the list of skills used this turn,
 * which stays shared with the VO and is read again by IsUseSkillInTurn. Equality and hashing use
 * only Id, so two objects built from different snapshots of the same student count as equal.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    public class StudentCardInfo : IMiniCharacterInfo, IQuestCardInfo
    {
        public long Id { get; private set; }
        public string Name { get; private set; }
        public string AssetPath { get; private set; }
        public int Level { get; private set; }
        public int Offense { get; private set; }
        public int Defence { get; private set; }
        public int Rarity { get; private set; }
        public int MaxHp { get; private set; }
        public int Hp { get; private set; }
        public int MaxSP { get; private set; }
        public int Sp { get; private set; }
        public SkillInfo[] Skills { get; private set; }
        public Dictionary<BattleBuffType, BuffInfo> BuffTypes { get; private set; }
        public bool IsDead { get; private set; }
        public string MiniAssetPath { get; private set; }
        public string ThumbnailAssetPath { get; private set; }
        public string CardStatusAssetPath { get; private set; }
        public bool IsEvolution { get; private set; }
        public bool IsJumpWhenClear { get; private set; }

        /// <summary>
        /// Compares against DangerHp, which is fixed at construction, so Hp 0 also counts as
        /// danger.
        /// </summary>
        public bool IsDanger { get { return Hp <= DangerHp; } }
        public int DangerHp { get; private set; }

        public int Intimacy { get; private set; }

        public int AdditionalIntimacy { get; private set; }

        /// <summary>
        /// This is the VO's own list, not a copy, so IsUseSkillInTurn sees any change made to it
        /// after construction.
        /// </summary>
        private List<int> usedSkillMIdInThisTurn;

        private StudentCardInfo(BattleStudentVO vo)
        {
            Id = vo.Id;
            Name = vo.Name;
            Level = vo.Lv;
            Offense = vo.Offense;
            Defence = vo.Defence;
            Rarity = vo.Rare;
            MaxHp = vo.MaxHp;
            // The maximum comes from the app-wide parameter, not from the VO, so every student
            // shares the same SP cap.
            MaxSP = AppParameter.BattleMaxSp;
            // A skill can be used only if its slot is filled, it has not been used this turn, and
            // its cost fits the current SP. For example, with Sp 30, a skill costing 40 gets false
            // and one costing 30 gets true. This flag is fixed when the object is built, while
            // IsUseSkillInTurn reads the shared list each time.
            Skills = new SkillInfo[]
            {
                SkillInfo.Create(vo.QuestSkill1VO, (vo.QuestSkill1VO != null) && (!vo.UsedSkillMIdInThisTurn.Contains(vo.QuestSkill1VO.QuestSkillMId)) && (vo.QuestSkill1VO.Sp <= vo.Sp)),
                SkillInfo.Create(vo.QuestSkill2VO, (vo.QuestSkill2VO != null) && (!vo.UsedSkillMIdInThisTurn.Contains(vo.QuestSkill2VO.QuestSkillMId)) && (vo.QuestSkill2VO.Sp <= vo.Sp)),
                SkillInfo.Create(vo.QuestSkill3VO, (vo.QuestSkill3VO != null) && (!vo.UsedSkillMIdInThisTurn.Contains(vo.QuestSkill3VO.QuestSkillMId)) && (vo.QuestSkill3VO.Sp <= vo.Sp)),
            };
            Hp = vo.Hp;
            Sp = vo.Sp;
            // Builds a new dictionary with the same keys and wraps each buff value in a BuffInfo.
            BuffTypes = vo.Buffs.ToDictionary(kv => kv.Key, kv => new BuffInfo(kv.Value));
            IsDead = vo.IsDead;

            AssetPath = PathUtil.GetStudentNoFrameCardPath(vo.CardMId);
            ThumbnailAssetPath = PathUtil.GetCardThumbPath(vo);
            CardStatusAssetPath = PathUtil.GetStudentCardMediumPath(vo.CardMId);
            IsEvolution = vo.IsEvolution;

            usedSkillMIdInThisTurn = vo.UsedSkillMIdInThisTurn;

            IsJumpWhenClear = vo.IsJumpWhenClear;

            // Truncated toward zero after a float multiply. For example, MaxHp 250 with
            // QuestDangerPer 20 gives 50, and MaxHp 99 with 20 gives 19 (from 19.8).
            DangerHp = (int)(MaxHp * (AppParameter.QuestDangerPer / 100.0f));

            Intimacy = vo.Intimacy;
            AdditionalIntimacy = vo.AdditionalIntimacy;

            // All six expression paths are worked out up front, so GetMiniAssetPath is just a
            // lookup.
            normalMiniAssetPath = PathUtil.GetMiniCharacterPath(vo.CharacterMId, CharacterExpressionType.Normal);
            angryMiniAssetPath = PathUtil.GetMiniCharacterPath(vo.CharacterMId, CharacterExpressionType.Angry);
            damageMiniAssetPath = PathUtil.GetMiniCharacterPath(vo.CharacterMId, CharacterExpressionType.Damage);
            happyMiniAssetPath = PathUtil.GetMiniCharacterPath(vo.CharacterMId, CharacterExpressionType.Happy);
            normalAuraMiniAssetPath = PathUtil.GetMiniCharacterPath(vo.CharacterMId, CharacterExpressionType.NormalAura);
            angryAuraMiniAssetPath = PathUtil.GetMiniCharacterPath(vo.CharacterMId, CharacterExpressionType.AngryAura);

            // One list is reused for all five voice groups. ToArray copies the entries, so Clear
            // does not empty arrays already stored. Each group drops null voices and empty paths,
            // and a null voice list leaves an empty array.
            var voiceList = new List<string>();
            {
                var voices = VoiceDM.GetVoices(vo.CharacterMId, VoiceType.QuestAttack);
                if (voices != null)
                {
                    voiceList.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath))).Select(v => v.AssetPath));
                }
                attackVoicePaths = voiceList.ToArray();

                voiceList.Clear();

                voices = VoiceDM.GetVoices(vo.CharacterMId, VoiceType.QuestDamage);
                if (voices != null)
                {
                    voiceList.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath))).Select(v => v.AssetPath));
                }
                damageVoicePaths = voiceList.ToArray();

                voiceList.Clear();

                voices = VoiceDM.GetVoices(vo.CharacterMId, VoiceType.QuestAcceptedDebuff);
                if (voices != null)
                {
                    voiceList.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath))).Select(v => v.AssetPath));
                }
                debuffVoicePaths = voiceList.ToArray();

                voiceList.Clear();

                voices = VoiceDM.GetVoices(vo.CharacterMId, VoiceType.QuestDead);
                if (voices != null)
                {
                    voiceList.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath))).Select(v => v.AssetPath));
                }
                deadVoicePaths = voiceList.ToArray();

                voiceList.Clear();

                voices = VoiceDM.GetVoices(vo.CharacterMId, VoiceType.QuestSkill);
                if (voices != null)
                {
                    voiceList.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath))).Select(v => v.AssetPath));
                }
                skillVoicePaths = voiceList.ToArray();
            }
        }

        /// <summary>
        /// A null VO gives null, which is how QuestMenuInfo.Students can hold null entries.
        /// </summary>
        public static StudentCardInfo Create(BattleStudentVO vo)
        {
            if (vo == null)
            {
                return null;
            }

            return new StudentCardInfo(vo);
        }

        /// <summary>
        /// Checks the shared used-skill list at the time of the call; a null skill gives false.
        /// </summary>
        public bool IsUseSkillInTurn(SkillInfo info)
        {
            return ((info != null) && usedSkillMIdInThisTurn.Contains(info.Id));
        }

        /// <summary>
        /// Falls back to the Normal path when no argument is given, and to an empty string for any
        /// expression not listed.
        /// </summary>
        public string GetMiniAssetPath(CharacterExpressionType expressionType = CharacterExpressionType.Normal)
        {
            switch (expressionType)
            {
                case CharacterExpressionType.Normal:
                    return normalMiniAssetPath;
                case CharacterExpressionType.Angry:
                    return angryMiniAssetPath;
                case CharacterExpressionType.Damage:
                    return damageMiniAssetPath;
                case CharacterExpressionType.Happy:
                    return happyMiniAssetPath;
                case CharacterExpressionType.NormalAura:
                    return normalAuraMiniAssetPath;
                case CharacterExpressionType.AngryAura:
                    return angryAuraMiniAssetPath;
                default:
                    return string.Empty;
            }
        }

        private readonly string normalMiniAssetPath;
        private readonly string angryMiniAssetPath;
        private readonly string damageMiniAssetPath;
        private readonly string happyMiniAssetPath;
        private readonly string normalAuraMiniAssetPath;
        private readonly string angryAuraMiniAssetPath;
        private readonly string[] attackVoicePaths;
        private readonly string[] damageVoicePaths;
        private readonly string[] debuffVoicePaths;
        private readonly string[] deadVoicePaths;
        private readonly string[] skillVoicePaths;

        /// <summary>
        /// This and the four methods below each return the first path from their shuffled group, or
        /// null when that sequence is empty.
        /// </summary>
        public string DecideAttackVoice()
        {
            return attackVoicePaths.Shuffle().FirstOrDefault();
        }

        public string DecideDamageVoice()
        {
            return damageVoicePaths.Shuffle().FirstOrDefault();
        }

        public string DecideAcceptedDebuffVoice()
        {
            return debuffVoicePaths.Shuffle().FirstOrDefault();
        }

        public string DecideDeadVoice()
        {
            return deadVoicePaths.Shuffle().FirstOrDefault();
        }

        public string DecideSkillVoice()
        {
            return skillVoicePaths.Shuffle().FirstOrDefault();
        }
        
        /// <summary>
        /// Only Id is compared, so HP, SP, buffs and every other field are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var other = obj as StudentCardInfo;
            if (other == null)
            {
                return false;
            }
            return (Id == other.Id);
        }
        
        /// <summary>
        /// Hashes the same Id that Equals compares, which keeps equal objects in the same
        /// dictionary or set bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}

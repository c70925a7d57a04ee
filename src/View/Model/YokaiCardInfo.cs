/*
 * Builds the view data for one yokai card ejected in battle, from a BattleEjectedYokaiVO and the
 * card's position index. The card stats, four asset paths, attack type, intimacy and evolution
 * flag are read once from the VO and its CardVO. The card's skill is placed as the first of three
 * skill slots, and its voice paths are collected for DecideYoketsuVoicePath.
 */
using System;
using System.Linq;
using Product.DM;
using System.Collections.Generic;

namespace Product.View.Model
{
    public class YokaiCardInfo : IQuestCardInfo
    {
        /// <summary>
        /// The index given by the caller; SelectedCardInfo exposes it as YokaiEjectIndex.
        /// </summary>
        public int Index { get; private set; }
        public long Id { get; private set; }
        public string Name { get; private set; }
        public int Level { get; private set; }
        public int Offense { get; private set; }
        public int Defence { get; private set; }
        public int Rarity { get; private set; }
        public string CardAssetPath { get; private set; }
        public string YoketsuAssetPath { get; private set; }
        public string MiniCharaAssetPath { get; private set; }
        public string CardStatusAssetPath { get; private set; }
        public BattleYokaiAttackType AttackType { get; private set; }
        public int Intimacy { get; private set; }
        public bool IsEvolution { get; private set; }
        public SkillInfo[] Skills { get; private set; }

        /// <summary>
        /// Intimacy of 0 or below counts as none.
        /// </summary>
        public bool HasIntimacy { get { return Intimacy > 0; } }
        
        private readonly string[] voicePaths;

        private YokaiCardInfo(int index, BattleEjectedYokaiVO vo)
        {
            Index = index;
            Id = vo.CardVO.Id;
            Name = vo.CardVO.Name;
            Level = vo.CardVO.Lv;
            Rarity = vo.CardVO.Rare;
            Offense = vo.CardVO.Offense;
            Defence = vo.CardVO.Defence;
            CardStatusAssetPath = PathUtil.GetYokaiCardMediumPath(vo.CardVO.CardMId);
            CardAssetPath = PathUtil.GetYokaiCardSmallPath(vo.CardVO.CardMId);
            YoketsuAssetPath = PathUtil.GetYokaiStripCardPath(vo.CardVO.CardMId);
            MiniCharaAssetPath = PathUtil.GetMiniCharacterPath(vo.CardVO.CharacterMId, CharacterExpressionType.Normal);
            AttackType = vo.AttackType;
            Intimacy = vo.Intimacy;
            IsEvolution = vo.IsEvolution;
            // Three slots like StudentCardInfo's Skills, but only the first is filled and it is
            // always marked usable. A null skill record leaves every slot null.
            Skills = new SkillInfo[]
            {
                SkillInfo.Create(vo.CardVO.QuestSkillVO, true),
                null,
                null,
            };

            var voiceList = new List<string>();
            {
                // Null voices and empty paths are dropped, and a null voice list leaves an empty
                // array.
                var voices = VoiceDM.GetVoices(vo.CardVO.CharacterMId, VoiceType.QuestYoketsu);
                if (voices != null)
                {
                    voiceList.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath))).Select(v => v.AssetPath));
                }
                voicePaths = voiceList.ToArray();
            }
        }

        /// <summary>
        /// Unlike the other Create methods this has no null check, so vo and vo.CardVO must both be
        /// non-null.
        /// </summary>
        public static YokaiCardInfo Create(int index, BattleEjectedYokaiVO vo)
        {
            return new YokaiCardInfo(index, vo);
        }

        /// <summary>
        /// Returns the first path from the shuffled voices, or null when that sequence is empty.
        /// </summary>
        public string DecideYoketsuVoicePath()
        {
            return voicePaths.Shuffle().FirstOrDefault();
        }
    }
}

/*
 * Holds what the special yokai attack presentation needs: the skill name, the yokai card image
 * path, the skill as a usable SkillInfo, and the skill voice clips. All of it is read from a
 * MyYokaiCardVO when the object is built.
 */
using Product.DM;
using System.Linq;
using System.Collections.Generic;

namespace Product.View.Model
{
    public class SpecialYokaiAttackInfo
    {
        public string Name { get; private set; }
        public string YokaiAssetPath { get; private set; }
        public SkillInfo SkillInfo { get; private set; }
        
        private readonly string[] voicePaths;

        public SpecialYokaiAttackInfo(MyYokaiCardVO vo)
        {
            // vo.QuestSkillVO is read here before SkillInfo.Create, so it must be non-null; the
            // null check inside Create does not protect this line.
            Name = vo.QuestSkillVO.Name;
            YokaiAssetPath = PathUtil.GetYokaiCardNoBgPath(vo.CardMId);
            SkillInfo = SkillInfo.Create(vo.QuestSkillVO, true);

            var voiceList = new List<string>();
            {
                // A null voice list leaves an empty array. Null voices and empty asset paths are
                // dropped, so every stored path is non-empty.
                var voices = VoiceDM.GetVoices(vo.CharacterMId, VoiceType.QuestYokaiSkill);
                if (voices != null)
                {
                    voiceList.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath))).Select(v => v.AssetPath));
                }
                voicePaths = voiceList.ToArray();
            }
        }

        /// <summary>
        /// Picks one skill voice path from the shuffled paths, or gives null when that sequence is
        /// empty, which the caller should treat as no voice.
        /// </summary>
        public string DecideSkillVoicePath()
        {
            return voicePaths.Shuffle().FirstOrDefault();
        }
    }
}

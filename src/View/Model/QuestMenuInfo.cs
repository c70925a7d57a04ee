/*
 * Holds the in-quest menu state: the party students, the audio volumes, the cut-in and
 * skill-confirmation flags, the tutorial flag, and the quest information. The constructor copies
 * these from a QuestOptionVO. Each volume setter throws when given a value outside 0 to 1.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    public class QuestMenuInfo
    {
        public QuestMenuInfo(List<BattleStudentVO> students, QuestOptionVO option, bool isInTutorial)
        {
            this.students = students;

            // These go straight into the backing fields, so the 0 to 1 check in the setters covers
            // only later assignments, not the values copied from the option.
            bgmVolume = option.BgmVolume;
            seVolume = option.SeVolume;
            voiceVolume = option.VoiceVolume;
            CutinEnable = option.CutinEnable;
            SkillConfirmEnable = option.SkillConfirmEnable;

            IsInTutorial = isInTutorial;
            
            // Fetches the quest information once, when the menu info is built, not each time it is
            // read.
            PlayInformation = new InformationInfo(InformationDM.GetInformation(InformationType.Quest));
        }

        /// <summary>
        /// Each read builds a new list of new StudentCardInfo objects, and any null student comes
        /// out as a null entry. Cache the result if you read it more than once, and rely on
        /// StudentCardInfo.Equals (which compares Id) when comparing reads.
        /// </summary>
        public List<StudentCardInfo> Students { get { return students.Select(StudentCardInfo.Create).ToList(); }}
        /// <summary>
        /// Both ends are allowed: 0.0 and 1.0 pass, while -0.1 or 1.01 throws. The same applies to
        /// SeVolume and VoiceVolume.
        /// </summary>
        public float BgmVolume { get { return bgmVolume; } set { if(value < 0.0f || 1.0f < value) { throw new Exception("bgm volume value is not between min - max : " + value);} bgmVolume = value;  } }
        public float SeVolume { get { return seVolume; } set { if(value < 0.0f || 1.0f < value) { throw new Exception("se volume value is not between min - max : " + value);} seVolume = value; } }
        public float VoiceVolume { get { return voiceVolume; } set { if(value < 0.0f || 1.0f < value) { throw new Exception("voice volume value is not between min - max : " + value);} voiceVolume = value;  } }
        public bool CutinEnable { get; set; }
        public bool SkillConfirmEnable { get; set; }
        public bool IsInTutorial { get; set; }
        public InformationInfo PlayInformation { get; private set; }

        private List<BattleStudentVO> students;
        private float bgmVolume;
        private float seVolume;
        private float voiceVolume;
    }
}

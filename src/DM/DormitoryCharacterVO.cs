/*
 * Builds the dormitory view of one character on top of the base pose data, adding the enter voice,
 * the absence text, an ownership flag and care info. The private constructor fills the fields that
 * come from master data. The public constructor chains to it using the DefaultDefault pose, then
 * attaches care points and the last care time from the user's data store.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 寮キャラクター情報VO
    /// </summary>
    public class DormitoryCharacterVO : CharacterPoseVO
    {
        /// <summary> 寮入場時ボイス </summary>
        public SerifVoiceVO EnterVoice { get; private set; }

        /// <summary> 入寮申請時メッセージ </summary>
        public string AbsenceText { get; private set; }

        /// <summary> 所持判定 </summary>
        public bool IsExist { get; private set; }

        /// <summary> 図鑑においてNEW表示が必要か </summary>
        public bool IsNew
        {
            get
            {
                Dictionary<int, Character> characters = DataStore.Instance.CharacterData.Characters;
                // A character with an entry in the user's character data is NEW until that entry
                // is read. A character with no entry yet falls back to IsExist, so it shows NEW as
                // soon as a read main episode has unlocked it.
                if (characters.ContainsKey(Id))
                {
                    return !characters[Id].IsRead;
                }
                else
                {
                    return IsExist;
                }
            }
        }

        /// <summary>
        /// 絆情報
        /// </summary>
        public CharacterCareInfoVO CareInfo { get; set; }

        private DormitoryCharacterVO(CharacterMaster characterMaster, CharacterPoseMaster poseMaster) : base(characterMaster, poseMaster)
        {
            EnterVoice = VoiceDM.GetVoice(characterMaster.Id, VoiceType.DormitoryEnter);
            AbsenceText = characterMaster.DormitoryAbsenceText;
            // True when any main episode already read lists this character among its unlock ids.
            // It is evaluated once at construction, so episodes read afterwards only take effect
            // in a newly built VO.
            IsExist = StoryDM.GetAllMainEpisodeList().Any(episode =>
                episode.IsRead && episode.UnlockCharacterIds.Any(id => id == characterMaster.Id));
        }

        public DormitoryCharacterVO(int characterMId):this(CharacterMaster.Get(characterMId), CharacterPoseMaster.Get(characterMId,CharacterPoseType.DefaultDefault))
        {
            var characterCareInfos = DataStore.Instance.CharacterData.CareInfos;
            if (characterCareInfos.ContainsKey(characterMId))
            {
                CareInfo=new CharacterCareInfoVO(characterMId,characterCareInfos[characterMId].Point,characterCareInfos[characterMId].LastCareAt);
            }
            else
            {
                // With no care record yet, care starts at zero points and a zero last-care time.
                CareInfo=new CharacterCareInfoVO(characterMId,0,0);
            }
        }
    }
}


/*
 * Wraps one spoken line (character id, text, voice asset path and pose type) built from any of
 * three voice master rows. The public constructors only choose which master fields feed the shared
 * protected constructor. That constructor runs the text through ReplaceUserName and looks up the
 * character and pose masters to build a CharacterPoseVO.
 */
namespace Product.DM
{

    /// <summary>
    /// SerifVoice
    /// </summary>
    public class SerifVoiceVO
    {
        public int CharacterMId
        {
            get;
            private set;
        }

        public string Serif
        {
            get;
            private set;
        }

        public string AssetPath
        {
            get;
            private set;
        }

        public CharacterPoseType PoseType
        {
            get;
            private set;
        }

        public CharacterPoseVO Pose
        {
            get;
            private set;
        }

        protected SerifVoiceVO(int characterMId, string serif, string voiceAssetPath, CharacterPoseType characterPoseType)
        {
            this.CharacterMId = characterMId;
            // The stored text is the result of ReplaceUserName, not the raw master text.
            this.Serif = serif.ReplaceUserName();
            this.AssetPath = voiceAssetPath;
            this.PoseType = characterPoseType;

            var characterMaster = Private.CharacterMaster.Get(this.CharacterMId);
            var characterPose = Private.CharacterPoseMaster.Get(this.CharacterMId, this.PoseType);

            // Pose stays null unless both the character master and the pose master for this
            // character and pose type are found, so callers must handle a missing pose.
            if (characterMaster != null && characterPose != null)
            {
                this.Pose = new CharacterPoseVO(characterMaster, characterPose);
            }
        }

        public SerifVoiceVO(Private.GenericVoiceMaster master)
            : this(master.CharacterMId, master.Serif, master.VoiceAssetPath, master.CharacterPoseType)
        {
        }

        /// <summary>
        /// Home and dormitory rows give the speaker as TalkCharacterMId, while generic rows use
        /// CharacterMId.
        /// </summary>
        public SerifVoiceVO(Private.HomeVoiceMaster master)
            : this(master.TalkCharacterMId, master.Serif, master.VoiceAssetPath, master.CharacterPoseType)
        {
        }

        public SerifVoiceVO(Private.DormitoryVoiceMaster master)
            : this(master.TalkCharacterMId, master.Serif, master.VoiceAssetPath, master.CharacterPoseType)
        {
        }
    }
}

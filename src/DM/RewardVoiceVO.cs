/*
 * Turns reward voice data into a display object and resolves the character pose when both the
 * character and the pose masters exist. The dormitory subclass adds a lock flag, set from the
 * current care level and story progress.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class RewardVoiceVO
    {
        public RewardVoiceVO(RewardVoiceMaster master) : this(master.Id, master.CharacterMId, master.Name, master.Serif,
            master.CharacterPoseType, master.VoiceAssetPath)
        {
        }

        /// <summary>
        /// CharacterMId and PoseType are set first because the lookups below read those properties.
        /// </summary>
        public RewardVoiceVO(int id, int characterMId, string name, string serif, CharacterPoseType poseType,
            string voiceAssetPath)
        {
            Id = id;
            CharacterMId = characterMId;
            Name = name;
            Serif = serif;
            VoiceAssetPath = voiceAssetPath;
            PoseType = poseType;

            CharacterMaster characterMaster = CharacterMaster.Get(CharacterMId);
            CharacterPoseMaster poseMaster = CharacterPoseMaster.Get(CharacterMId, PoseType);

            // Pose stays null if either master lookup fails, so callers must handle a missing
            // pose.
            if (characterMaster != null && poseMaster != null)
            {
                Pose = new CharacterPoseVO(characterMaster, poseMaster);
            }
        }

        public int Id { get; private set; }
        public int CharacterMId { get; private set; }
        public string Name { get; private set; }
        public string Serif { get; private set; }
        public string VoiceAssetPath { get; private set; }
        public CharacterPoseType PoseType { get; private set; }
        public CharacterPoseVO Pose { get; private set; }
    }

    public class DormitoryRewardVoiceVO : RewardVoiceVO
    {
        /// <summary>
        /// Locked if either requirement is set and not yet met; &amp;&amp; binds before ||. For
        /// example, RequireCareLv 3 with currentLv 2 locks the entry whatever the story index is.
        /// </summary>
        public DormitoryRewardVoiceVO(RewardVoiceMaster master, int currentLv, int currentStoryIndex) : base(master.Id,
            master.CharacterMId, master.Name, master.Serif, master.CharacterPoseType, master.VoiceAssetPath)
        {
            IsLock = master.RequireCareLv.HasValue && currentLv < master.RequireCareLv.Value ||
                     master.RequireStoryIndex.HasValue && currentStoryIndex < master.RequireStoryIndex.Value;
        }

        public bool IsLock { get; private set; }
    }
}

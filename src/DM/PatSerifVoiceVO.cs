/*
 * Voice line for petting a character. It adds a point rate converted from the master's point type.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class PatSerifVoiceVO : SerifVoiceVO
    {
        public PatSerifVoiceVO(PatVoiceMaster master) : base(master.CharacterMId, master.Serif, master.VoiceAssetPath,
            master.CharacterPoseType)
        {
            PatPointRate = master.PointType.ToRate();
        }

        public float PatPointRate { get; private set; }
    } 
}

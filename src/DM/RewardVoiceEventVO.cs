/*
 * Builds event-specific reward voice entries from an event master. The static Create picks the
 * subclass by EventKind. The item-collection subclass works out its gained state once, when it is
 * built.
 */
using System;
using Product.DM.Private;

namespace Product.DM
{
    public abstract class RewardVoiceEventVO : RewardVoiceVO
    {
        /// <summary>
        /// Returns null for a null master and throws NotImplementedException for any event kind
        /// other than ItemCollect.
        /// </summary>
        public static RewardVoiceEventVO Create(RewardVoiceEventMaster master)
        {
            if (master == null)
            {
                return null;
            }

            switch (master.EventKind)
            {
                case EventKind.ItemCollect:
                    return new RewardVoiceItemCollectionEventVO(master);
            }

            throw new NotImplementedException("not implements kind type. " + master.EventKind);
        }

        protected RewardVoiceEventVO(RewardVoiceEventMaster master) : base(master.Id, master.CharacterMId, master.Name,
            master.Serif, master.CharacterPoseType, master.VoiceAssetPath)
        {
            EventId = master.EventId;
            EventKind = master.EventKind;
        }

        public int EventId { get; private set; }
        public EventKind EventKind { get; private set; }
        public abstract bool IsGained { get; }
    }

    public class RewardVoiceItemCollectionEventVO : RewardVoiceEventVO
    {
        private bool isGained;
        
        public RewardVoiceItemCollectionEventVO(RewardVoiceEventMaster master) : base(master)
        {
            // The gained state is captured here and not refreshed, so a new instance is needed
            // after the player gains the reward.
            isGained = new ItemCollectEventRewardVO(master).IsGained;
        }

        public override bool IsGained
        {
            get
            {
                return isGained;
            }
        }
    }
}

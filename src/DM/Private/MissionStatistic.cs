/*
 * Records one mission's progress: its mission_m_id, a current count, two status flags and a last
 * update time. Arrays of it appear in MissionGainRewardsResponse and MissionReadClearedResponse,
 * whose getters replace instances reporting ThisIsNotNull false with null. Every property is a
 * plain read and write of its serialized field, with no validation.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class MissionStatistic : ApiParamBase
    {
        /// <summary>
        /// mission_m_id
        /// </summary>
        [SerializeField]
        private int mission_m_id;
        /// <summary>
        /// current_count
        /// </summary>
        [SerializeField]
        private int current_count;
        /// <summary>
        /// is_gained_reward
        /// </summary>
        [SerializeField]
        private bool is_gained_reward;
        /// <summary>
        /// is_read_cleared
        /// </summary>
        [SerializeField]
        private bool is_read_cleared;
        /// <summary>
        /// last_updated_at
        /// </summary>
        [SerializeField]
        private long last_updated_at;
        /// <summary>
        /// Constructor
        /// </summary>
        public MissionStatistic(int mission_m_id, int current_count, bool is_gained_reward, bool is_read_cleared, long last_updated_at)
        {
            // All five values are stored unchecked, so a negative count or any time value is kept
            // exactly as given.
            n = true;
            this.mission_m_id = mission_m_id;
            this.current_count = current_count;
            this.is_gained_reward = is_gained_reward;
            this.is_read_cleared = is_read_cleared;
            this.last_updated_at = last_updated_at;
        }
        /// <summary>
        /// mission_m_id
        /// </summary>
        public int MissionMId
        {
            get { return mission_m_id;}
            set { this.mission_m_id = value;}
        }
        /// <summary>
        /// current_count
        /// </summary>
        public int CurrentCount
        {
            get { return current_count;}
            set { this.current_count = value;}
        }
        /// <summary>
        /// is_gained_reward
        /// </summary>
        public bool IsGainedReward
        {
            // IsGainedReward and IsReadCleared are independent. Nothing here ties one to the other
            // or to CurrentCount.
            get { return is_gained_reward;}
            set { this.is_gained_reward = value;}
        }
        /// <summary>
        /// is_read_cleared
        /// </summary>
        public bool IsReadCleared
        {
            get { return is_read_cleared;}
            set { this.is_read_cleared = value;}
        }
        /// <summary>
        /// last_updated_at
        /// </summary>
        public long LastUpdatedAt
        {
            // The value is stored as a raw long. This class attaches no unit or time zone to it.
            get { return last_updated_at;}
            set { this.last_updated_at = value;}
        }
    }
}

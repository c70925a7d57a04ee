/*
 * Builds the mission/read_cleared request from the mission_m_ids array, with authorization
 * required. The constructor and MissionMIds both store the array reference as given. Later edits
 * the caller makes to that array appear in what gets serialized. There is no check for a null,
 * empty or repeated id.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class MissionReadClearedRequest : ApiRequestData
    {
        /// <summary>
        /// mission_m_ids
        /// </summary>
        [SerializeField]
        private int[] mission_m_ids;
        /// <summary>
        /// Constructor
        /// </summary>
        public MissionReadClearedRequest(int[] mission_m_ids)
        {
            n = true;
            this.mission_m_ids = mission_m_ids;
        }
        /// <summary>
        /// リクエストする先のPath。
        /// </summary>
        public override string Path
        {
            get { return "mission/read_cleared"; }
        }

        /// <summary>
        /// 通信する際にAuthorizationをつけるかどうか。
        /// </summary>
        public override bool IsRequireAuth
        {
            // Returns true, unlike GetNotificationRequest, which leaves the base value in place.
            get { return true; }
        }
        /// <summary>
        /// mission_m_ids
        /// </summary>
        public int[] MissionMIds
        {
            get { return mission_m_ids;}
            set { this.mission_m_ids = value;}
        }
    }
}

/*
 * Request data for the backdoor/direct_join_full_member API that carries only the target guild ID.
 * The Path and IsRequireAuth overrides on ApiRequestData supply the endpoint and require an
 * authenticated call.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// ギルドへの直接加入（正規メンバー）
    /// </summary>
    [Serializable]
    public class BackdoorDirectJoinFullMemberRequest : ApiRequestData
    {
        [SerializeField]
        private long guild_id;

        public BackdoorDirectJoinFullMemberRequest(long guild_id)
        {

            // Every constructor in these classes raises this flag first, and getters elsewhere in
            // them treat a false flag as absent.
            ThisIsNotNull = true;
        
            this.guild_id = guild_id;
        }
        
        public override string Path
        {
            get { return "backdoor/direct_join_full_member"; }
        }

        public override bool IsRequireAuth
        {
            get { return true; }
        }

        /// <summary>
        /// 加入先のギルドID
        /// </summary>
         public long GuildId
        {
            get { return guild_id; }
            set { guild_id = value; }
        }
     }
}

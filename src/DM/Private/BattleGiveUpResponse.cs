/*
 * Response to giving up a battle, holding the user status that came back with it.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘を諦めて撤退 レスポンスデータ
    /// </summary>
    [Serializable]
    public class BattleGiveUpResponse : ApiResponseData
    {
        [SerializeField]
        private UserStatus updated_user_status;

        public BattleGiveUpResponse(UserStatus updated_user_status)
        {

            ThisIsNotNull = true;
        
            this.updated_user_status = updated_user_status;
        }
        
    
        /// <summary>
        /// 「戦闘タイム中」の判定に使用するユーザーの最終更新日時を更新して返却
        /// </summary>
         public UserStatus UpdatedUserStatus
        {
            // Requires a non-null field and turns a status without the present flag into null, so
            // callers must null-check before use.
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
     }
}

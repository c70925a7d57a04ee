/*
 * Response to a battle save: the refreshed user status and, for a save that ended in a clear, a
 * BattleClearResult. Both getters return null for a non-null object whose present flag is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘セーブ レスポンスデータ
    /// </summary>
    [Serializable]
    public class BattleSaveResponse : ApiResponseData
    {
        [SerializeField]
        private UserStatus updated_user_status;
        [SerializeField]
        private BattleClearResult clear_result;

        public BattleSaveResponse(UserStatus updated_user_status, BattleClearResult clear_result)
        {

            ThisIsNotNull = true;
        
            this.updated_user_status = updated_user_status;
            this.clear_result = clear_result;
        }
        
    
        /// <summary>
        /// 「戦闘タイム中」の判定に使用するユーザーの最終更新日時を更新して返却
        /// </summary>
         public UserStatus UpdatedUserStatus
        {
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
    
        /// <summary>
        /// クリア時のリザルトデータ（意図としてクリア時のみ返却）
        /// </summary>
         public BattleClearResult ClearResult
        {
            // Requires the field to be non-null; a result whose present flag is false is returned
            // as null rather than as an object.
            get { return clear_result.ThisIsNotNull ? clear_result : null; }
            set { clear_result = value; }
        }
     }
}

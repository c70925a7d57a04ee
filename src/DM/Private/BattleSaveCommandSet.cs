/*
 * Pairs one battle command with the list of results it produced; BattleSaveTurnData stores an
 * array of these for each turn. Both getters screen out entries without the present flag. The
 * command getter does this by returning null, and the results getter by nulling slots in place.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘セーブコマンドの一方分データ
    /// </summary>
    [Serializable]
    public class BattleSaveCommandSet : ApiParamBase
    {
        [SerializeField]
        private BattleCommand command;
        [SerializeField]
        private BattleCommandResult[] command_results;

        public BattleSaveCommandSet(BattleCommand command, BattleCommandResult[] command_results)
        {

            ThisIsNotNull = true;
        
            this.command = command;
            this.command_results = command_results;
        }
        
    
        /// <summary>
        /// 戦闘コマンド
        /// </summary>
         public BattleCommand Command
        {
            // A null return means the stored command lacks the present flag; the field itself must
            // not be null.
            get { return command.ThisIsNotNull ? command : null; }
            set { command = value; }
        }
    
        /// <summary>
        /// 戦闘コマンドリザルト一覧（ダメージ、回復時に応答）
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public BattleCommandResult[] CommandResults
        {
            get {

                // Requires a non-null array. Result order and length are preserved, and only
                // invalid slots become null.
                for (int i = 0; i < command_results.Length; i++)
                {
                    if (command_results[i] == null || !command_results[i].ThisIsNotNull)
                    {
                        command_results[i] = null;
                    }
                }

                return command_results;

                    }
            
            set { command_results = value; }
        }
     }
}

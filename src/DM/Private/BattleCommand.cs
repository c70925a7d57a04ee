/*
 * One player action in battle, stored in BattleSaveCommandSet beside the results it produced. It
 * holds a command type plus the operands that type uses: a wave index, an enemy index, a student
 * card ID, a skill master ID and the deck positions of linked yokai cards. The class has no logic.
 * Which operands matter for which command type is stated only in the property summaries, so unused
 * operands keep whatever value the caller passed.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘コマンド
    /// </summary>
    [Serializable]
    public class BattleCommand : ApiParamBase
    {
        [SerializeField]
        private BattleCommandType command_type;
        [SerializeField]
        private int wave_index;
        [SerializeField]
        private int enemy_index;
        [SerializeField]
        private long student_id;
        [SerializeField]
        private int skill_m_id;
        /// <summary>
        /// Holds deck positions, not card IDs. The array may be null, since no getter here checks
        /// it.
        /// </summary>
        [SerializeField]
        private int[] linked_yokai_indexes;

        public BattleCommand(BattleCommandType command_type, int wave_index, int enemy_index, long student_id, int skill_m_id, int[] linked_yokai_indexes)
        {

            ThisIsNotNull = true;
        
            this.command_type = command_type;
            this.wave_index = wave_index;
            this.enemy_index = enemy_index;
            this.student_id = student_id;
            this.skill_m_id = skill_m_id;
            // Assigned without a copy, so the caller and this command share one array.
            this.linked_yokai_indexes = linked_yokai_indexes;
        }
        
    
        /// <summary>
        /// コマンドの種類
        /// </summary>
         public BattleCommandType CommandType
        {
            get { return command_type; }
            set { command_type = value; }
        }
    
        /// <summary>
        /// 【スキル時に使用】操作対象の全体の数値, 【通常攻撃・与バフ時に使用】操作対象の敵WAVEの数値
        /// </summary>
         public int WaveIndex
        {
            get { return wave_index; }
            set { wave_index = value; }
        }
    
        /// <summary>
        /// 【通常攻撃・与バフ時に使用】ターゲットにしている敵の数値
        /// </summary>
         public int EnemyIndex
        {
            get { return enemy_index; }
            set { enemy_index = value; }
        }
    
        /// <summary>
        /// 【通常攻撃時：リセット時、スキル時に使用】生徒カードのID
        /// </summary>
         public long StudentId
        {
            get { return student_id; }
            set { student_id = value; }
        }
    
        /// <summary>
        /// 【スキル時に使用】実行した生徒カードのスキルのマスターID
        /// </summary>
         public int SkillMId
        {
            get { return skill_m_id; }
            set { skill_m_id = value; }
        }
    
        /// <summary>
        /// 【スキル時に使用】リンク選択した妖怪カードのデッキ位置
        /// </summary>
         public int[] LinkedYokaiIndexes
        {
            get { return linked_yokai_indexes; }
            set { linked_yokai_indexes = value; }
        }
     }
}

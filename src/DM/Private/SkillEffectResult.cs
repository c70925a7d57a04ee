/*
 * Result of one effect logic registered on a skill. It holds a result type, the targeted enemies
 * and students, per-target damage and repair, one effect value, and an optional ID of a student
 * moved back. BattleCommandResult.SkillEffectResults holds these. The optional ID is stored as a
 * Long wrapper rather than a long?, and the ResetStudentId property converts between the two.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// スキルに登録したロジックのリザルト
    /// </summary>
    [Serializable]
    public class SkillEffectResult : ApiParamBase
    {
        [SerializeField]
        private QuestSkillEffectResultType result_type;
        [SerializeField]
        private int[] target_enemy_indexes;
        [SerializeField]
        private long[] target_student_ids;
        [SerializeField]
        private int[] damages;
        [SerializeField]
        private int[] repairs;
        [SerializeField]
        private int effect_value;
        /// <summary>
        /// A wrapper field instead of a long?; the getter relies on its present flag to tell a
        /// missing ID from a stored one.
        /// </summary>
        [SerializeField]
        private Long reset_student_id;

        public SkillEffectResult(QuestSkillEffectResultType result_type, int[] target_enemy_indexes, long[] target_student_ids, int[] damages, int[] repairs, int effect_value, long? reset_student_id)
        {

            ThisIsNotNull = true;
        
            this.result_type = result_type;
            this.target_enemy_indexes = target_enemy_indexes;
            this.target_student_ids = target_student_ids;
            this.damages = damages;
            this.repairs = repairs;
            this.effect_value = effect_value;
            // Wraps the nullable argument, null included, in a new Long each time, so the field
            // itself is never null after construction.
            this.reset_student_id = new Long(reset_student_id);
        }
        
    
        /// <summary>
        /// リザルト種別
        /// </summary>
         public QuestSkillEffectResultType ResultType
        {
            get { return result_type; }
            set { result_type = value; }
        }
    
        /// <summary>
        /// ターゲットになった敵WAVEの中の敵インデックスの一覧
        /// </summary>
         public int[] TargetEnemyIndexes
        {
            get { return target_enemy_indexes; }
            set { target_enemy_indexes = value; }
        }
    
        /// <summary>
        /// ターゲットになった生徒カードのIDの一覧
        /// </summary>
         public long[] TargetStudentIds
        {
            get { return target_student_ids; }
            set { target_student_ids = value; }
        }
    
        /// <summary>
        /// ターゲットになった敵の個別ダメージ量
        /// </summary>
         public int[] Damages
        {
            get { return damages; }
            set { damages = value; }
        }
    
        /// <summary>
        /// ターゲットになった生徒の個別回復量
        /// </summary>
         public int[] Repairs
        {
            get { return repairs; }
            set { repairs = value; }
        }
    
        /// <summary>
        /// 与付与系のLogic種別の場合のみに入る
        /// 成功確率:0から10000、回復値、バフ値など効果値の総称
        /// </summary>
         public int EffectValue
        {
            get { return effect_value; }
            set { effect_value = value; }
        }
    
        /// <summary>
        /// 後退したIDの格納用
        /// </summary>
         public long? ResetStudentId
        {
            // Returns null when the wrapper is null or unflagged; otherwise returns its Value
            // converted to long?.
            get { return reset_student_id == null || !reset_student_id.ThisIsNotNull ? default(long?) : (long?)reset_student_id.Value; }
            // Assigning null still stores a new wrapper rather than leaving the field null.
            set { reset_student_id = new Long(value); }
        }
     }
}

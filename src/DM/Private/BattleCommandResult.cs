/*
 * Outcome of one battle command, stored in the results array beside its command in
 * BattleSaveCommandSet. A result type selects which fields are meaningful: actor and target
 * identifiers, yokai card and attack type, used skill, per-skill effect results, value arrays for
 * damage and repair, a buff type, and hit, critical and gauge-gain flags. Only SkillEffectResults
 * filters its contents. Every other array and value is returned exactly as stored, including null.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘コマンドリザルト
    /// </summary>
    [Serializable]
    public class BattleCommandResult : ApiParamBase
    {
        [SerializeField]
        private BattleCommandResultType result_type;
        [SerializeField]
        private long student_id;
        [SerializeField]
        private int enemy_index;
        /// <summary>
        /// Nothing enforces equal lengths between these target arrays and damages or repairs; a
        /// reader pairing them by index must check the lengths itself.
        /// </summary>
        [SerializeField]
        private long[] target_student_ids;
        [SerializeField]
        private int[] target_enemy_indexes;
        /// <summary>
        /// A long field cannot hold null, so zero is the only way to mark that there is no linked
        /// yokai.
        /// </summary>
        [SerializeField]
        private long yokai_card_id;
        [SerializeField]
        private long[] change_student_ids;
        [SerializeField]
        private BattleYokaiAttackType yokai_attack_type;
        [SerializeField]
        private int used_skill_m_id;
        [SerializeField]
        private SkillEffectResult[] skill_effect_results;
        [SerializeField]
        private int[] effect_values;
        [SerializeField]
        private int[] damages;
        [SerializeField]
        private int[] repairs;
        [SerializeField]
        private BattleBuffType buff_type;
        [SerializeField]
        private bool is_critical;
        [SerializeField]
        private bool is_hit;
        [SerializeField]
        private bool is_gain;
        [SerializeField]
        private int wave_index;

        /// <summary>
        /// Eighteen positional arguments, assigned in field order; arrays are kept by reference,
        /// not copied.
        /// </summary>
        public BattleCommandResult(BattleCommandResultType result_type, long student_id, int enemy_index, long[] target_student_ids, int[] target_enemy_indexes, long yokai_card_id, long[] change_student_ids, BattleYokaiAttackType yokai_attack_type, int used_skill_m_id, SkillEffectResult[] skill_effect_results, int[] effect_values, int[] damages, int[] repairs, BattleBuffType buff_type, bool is_critical, bool is_hit, bool is_gain, int wave_index)
        {

            // Raised before any field is copied; BattleSaveCommandSet.CommandResults turns results
            // without this flag into null slots.
            ThisIsNotNull = true;
        
            this.result_type = result_type;
            this.student_id = student_id;
            this.enemy_index = enemy_index;
            this.target_student_ids = target_student_ids;
            this.target_enemy_indexes = target_enemy_indexes;
            this.yokai_card_id = yokai_card_id;
            this.change_student_ids = change_student_ids;
            // Stored even when yokai_card_id is 0; no check ties the two fields together.
            this.yokai_attack_type = yokai_attack_type;
            this.used_skill_m_id = used_skill_m_id;
            this.skill_effect_results = skill_effect_results;
            this.effect_values = effect_values;
            this.damages = damages;
            this.repairs = repairs;
            this.buff_type = buff_type;
            this.is_critical = is_critical;
            this.is_hit = is_hit;
            this.is_gain = is_gain;
            this.wave_index = wave_index;
        }
        
    
        /// <summary>
        /// リザルト種別
        /// </summary>
         public BattleCommandResultType ResultType
        {
            // Read this first: it decides which of the remaining fields carry data for this
            // result.
            get { return result_type; }
            set { result_type = value; }
        }
    
        /// <summary>
        /// 【受け取ったコマンドがリセットの場合に使用】
        /// 移動する生徒カードのID
        /// </summary>
         public long StudentId
        {
            get { return student_id; }
            set { student_id = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、ドロー時に使用】敵WAVEの中のインデックス
        /// </summary>
         public int EnemyIndex
        {
            get { return enemy_index; }
            set { enemy_index = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時に使用】ターゲットになった生徒カードのIDの一覧（対象、全体）
        /// </summary>
         public long[] TargetStudentIds
        {
            get { return target_student_ids; }
            set { target_student_ids = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時に使用】ターゲットになった敵WAVEの中のインデックスの一覧（対象、全体）
        /// </summary>
         public int[] TargetEnemyIndexes
        {
            get { return target_enemy_indexes; }
            set { target_enemy_indexes = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時に使用】実行される妖怪カードのID
        /// 0: スキルでリンク妖怪が無い場合
        /// </summary>
         public long YokaiCardId
        {
            get { return yokai_card_id; }
            set { yokai_card_id = value; }
        }
    
        /// <summary>
        /// 【ドロー、スキルの天王影縫い使用時に使用】実行されたリンク情報に紐づく生徒ID
        /// </summary>
         public long[] ChangeStudentIds
        {
            get { return change_student_ids; }
            set { change_student_ids = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時（スキルのリンク妖怪の実行時のみ）に使用】妖怪の通常攻撃時か必殺時か
        /// </summary>
         public BattleYokaiAttackType YokaiAttackType
        {
            get { return yokai_attack_type; }
            set { yokai_attack_type = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）時のみ、妖怪のリンクスキル使用時に使用】実行されたスキルのマスターID
        /// </summary>
         public int UsedSkillMId
        {
            get { return used_skill_m_id; }
            set { used_skill_m_id = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時に使用】スキルコード（e???）に紐づく情報
        /// </summary>
         public SkillEffectResult[] SkillEffectResults
        {
            get {

                // Requires skill_effect_results to be non-null; an empty array returns unchanged.
                for (int i = 0; i < skill_effect_results.Length; i++)
                {
                    if (skill_effect_results[i] == null || !skill_effect_results[i].ThisIsNotNull)
                    {
                        // Clears only the slot and keeps positions. Example: [r1, null, r2] with
                        // r2 unflagged comes back as the same array holding [r1, null, null], and
                        // the field keeps those nulls.
                        skill_effect_results[i] = null;
                    }
                }

                // Returns the stored array itself, so later reads and the caller see the same
                // filtered contents.
                return skill_effect_results;

                    }
            
            set { skill_effect_results = value; }
        }
    
        /// <summary>
        /// 【ドロー時に使用】回復量, バフ・デバフの効果値(%)の一覧
        /// バフは必ずTrue、デバフは成功したらTrueとし、失敗したら0が入る
        /// </summary>
         public int[] EffectValues
        {
            // Unlike SkillEffectResults, this and the other plain arrays return the stored
            // reference as is, so a null or short array reaches the caller unchanged.
            get { return effect_values; }
            set { effect_values = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時に使用】ダメージ（対象、全体）
        /// </summary>
         public int[] Damages
        {
            get { return damages; }
            set { damages = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時に使用】回復量（対象、全体）
        /// </summary>
         public int[] Repairs
        {
            get { return repairs; }
            set { repairs = value; }
        }
    
        /// <summary>
        /// 【スキル使用時に使用】付与したバフ(自分自身。スキルに付与がない場合は0なので、運用時は0チェックが必要)
        /// </summary>
         public BattleBuffType BuffType
        {
            // Returned raw; nothing here maps zero to a missing value.
            get { return buff_type; }
            set { buff_type = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時に使用】クリティカルの有無
        /// </summary>
         public bool IsCritical
        {
            get { return is_critical; }
            set { is_critical = value; }
        }
    
        /// <summary>
        /// 【全て】発動の成否判定（攻撃時のヒット判定、癒し、バフ、デバフ、属性攻撃一式）
        /// </summary>
         public bool IsHit
        {
            // The only field whose summary covers every result type, so it is the one flag that
            // applies regardless of ResultType.
            get { return is_hit; }
            set { is_hit = value; }
        }
    
        /// <summary>
        /// 【通常攻撃（生徒）、スキル使用時に使用】妖怪ゲージ獲得の成否判定
        /// 同時ヒットのマルチターゲットは全体。複数回攻撃のマルチヒットは初回だけで獲得判定。
        /// </summary>
         public bool IsGain
        {
            get { return is_gain; }
            set { is_gain = value; }
        }
    
        /// <summary>
        /// 【全て）種類に関わらずコマンドの戦闘リザルト結果を紐付けるためのWAVEの数値
        /// （マルチスキル対応前は0固定）
        /// </summary>
         public int WaveIndex
        {
            get { return wave_index; }
            set { wave_index = value; }
        }
     }
}

/*
 * Full snapshot of a battle in progress, sent by the save and give-up requests and returned by the
 * start response. It records identity and setup: save ID, quest, bonus-time flag, deck and enemy
 * pattern. It records progress: wave, turn, slot-machine hit counts, luck data and cross point. It
 * also holds per-card state for the formation, students and enemies, the yokai draw order and a
 * turn-by-turn history. Object-array getters overwrite null or unflagged elements with null in the
 * backing array and return it, while scalar and bool-array getters return stored values untouched.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘セーブデータ
    /// </summary>
    [Serializable]
    public class BattleSaveData : ApiParamBase
    {
        /// <summary>
        /// Carried unchanged; this class neither assigns nor checks it, so the rule that a new
        /// battle uses zero depends on the caller.
        /// </summary>
        [SerializeField]
        private long id;
        [SerializeField]
        private int quest_m_id;
        [SerializeField]
        private bool is_bonus_time;
        [SerializeField]
        private int deck_index;
        /// <summary>
        /// Stored as chosen, with no range check.
        /// </summary>
        [SerializeField]
        private int enemy_set_pattern;
        /// <summary>
        /// A bool array kept by reference and returned without filtering; null reaches the caller
        /// as is.
        /// </summary>
        [SerializeField]
        private bool[] additional_luck_data;
        [SerializeField]
        private int wave_index;
        [SerializeField]
        private int turn;
        /// <summary>
        /// The normal and extra slot challenges keep separate counters; nothing here bounds them or
        /// relates them to the length of additional_luck_data.
        /// </summary>
        [SerializeField]
        private int normal_luck_count;
        [SerializeField]
        private int additional_luck_count;
        [SerializeField]
        private int cross_point;
        /// <summary>
        /// Formation and student_status share an element type and are filtered the same way, but
        /// they are separate arrays, and nothing here keeps them in step.
        /// </summary>
        [SerializeField]
        private BattleStudentStatusData[] formation;
        [SerializeField]
        private BattleStudentStatusData[] student_status;
        /// <summary>
        /// Each element carries its own index, so an entry can still be matched to its enemy even
        /// when other slots have been nulled.
        /// </summary>
        [SerializeField]
        private BattleEnemyStatusData[] enemy_status;
        [SerializeField]
        private EjectedYokaiCardData[] eject_order;
        /// <summary>
        /// The newest turn is last. A nulled slot keeps its position, so History[History.Length -
        /// 1] may be null even when earlier turns are present.
        /// </summary>
        [SerializeField]
        private BattleSaveTurnData[] history;

        /// <summary>
        /// Sixteen parameters, assigned in declaration order; arrays are shared, not copied.
        /// </summary>
        public BattleSaveData(long id, int quest_m_id, bool is_bonus_time, int deck_index, int enemy_set_pattern, bool[] additional_luck_data, int wave_index, int turn, int normal_luck_count, int additional_luck_count, int cross_point, BattleStudentStatusData[] formation, BattleStudentStatusData[] student_status, BattleEnemyStatusData[] enemy_status, EjectedYokaiCardData[] eject_order, BattleSaveTurnData[] history)
        {

            ThisIsNotNull = true;
        
            this.id = id;
            this.quest_m_id = quest_m_id;
            this.is_bonus_time = is_bonus_time;
            this.deck_index = deck_index;
            this.enemy_set_pattern = enemy_set_pattern;
            this.additional_luck_data = additional_luck_data;
            this.wave_index = wave_index;
            this.turn = turn;
            this.normal_luck_count = normal_luck_count;
            this.additional_luck_count = additional_luck_count;
            this.cross_point = cross_point;
            this.formation = formation;
            this.student_status = student_status;
            this.enemy_status = enemy_status;
            this.eject_order = eject_order;
            this.history = history;
        }
        
    
        /// <summary>
        /// 戦闘セーブデータのID
        /// 新規開始時（セーブデータが無い場合）に0を指定する。
        /// 最初のセーブを行うタイミングで払い出される。
        /// 
        /// 戦闘セーブ時
        /// ・クリアされているかどうか（クリア済みの場合はセーブされない）
        /// ・このIDと端末のセーブデータのIDが一致していない場合はセーブされない
        /// </summary>
         public long Id
        {
            get { return id; }
            set { id = value; }
        }
    
        /// <summary>
        /// 挑戦しているクエストのマスターID
        /// </summary>
         public int QuestMId
        {
            get { return quest_m_id; }
            set { quest_m_id = value; }
        }
    
        /// <summary>
        /// 戦闘タイム中: true; それ以外: false
        /// </summary>
         public bool IsBonusTime
        {
            get { return is_bonus_time; }
            set { is_bonus_time = value; }
        }

        /// <summary>
        /// 使用するデッキのインデックス
        /// </summary>
         public int DeckIndex
        {
            get { return deck_index; }
            set { deck_index = value; }
        }
    
        /// <summary>
        /// バトルで採用する敵WAVEのパターン数値
        /// </summary>
         public int EnemySetPattern
        {
            get { return enemy_set_pattern; }
            set { enemy_set_pattern = value; }
        }
    
        /// <summary>
        /// スロットマシンの追加ドロップチャレンジの状態を復元するためのデータ
        /// Slotと紐付く。
        /// 
        /// なお報酬リストはマスターデータを参照されたし。
        /// </summary>
         public bool[] AdditionalLuckData
        {
            get { return additional_luck_data; }
            set { additional_luck_data = value; }
        }
    
        /// <summary>
        /// WAVE数値（2WAVE（1つ目のWAVE）の場合は0が設定される）
        /// </summary>
         public int WaveIndex
        {
            get { return wave_index; }
            set { wave_index = value; }
        }
    
        /// <summary>
        /// ターン数値
        /// </summary>
         public int Turn
        {
            get { return turn; }
            set { turn = value; }
        }
    
        /// <summary>
        /// スロットマシンの通常ドロップチャレンジで当たった個数
        /// </summary>
         public int NormalLuckCount
        {
            get { return normal_luck_count; }
            set { normal_luck_count = value; }
        }
    
        /// <summary>
        /// スロットマシンの追加ドロップチャレンジで当たった個数
        /// </summary>
         public int AdditionalLuckCount
        {
            get { return additional_luck_count; }
            set { additional_luck_count = value; }
        }
    
        /// <summary>
        /// クロスポイント
        /// </summary>
         public int CrossPoint
        {
            get { return cross_point; }
            set { cross_point = value; }
        }
    
        /// <summary>
        /// フォーメーション上のカードデータ一覧
        /// </summary>
         public BattleStudentStatusData[] Formation
        {
            get {

                // Requires formation to be non-null. Example: a two-slot formation [s1, s2] where
                // s2 lacks the present flag comes back as the same array holding [s1, null].
                for (int i = 0; i < formation.Length; i++)
                {
                    if (formation[i] == null || !formation[i].ThisIsNotNull)
                    {
                        // Writes into the stored array, so a second read finds the nulls already
                        // in place and only repeats the scan.
                        formation[i] = null;
                    }
                }

                return formation;

                    }
            
            set { formation = value; }
        }
    
        /// <summary>
        /// 生徒ステータス
        /// </summary>
         public BattleStudentStatusData[] StudentStatus
        {
            get {

                // Same in-place filtering as Formation, applied to the student status list.
                for (int i = 0; i < student_status.Length; i++)
                {
                    if (student_status[i] == null || !student_status[i].ThisIsNotNull)
                    {
                        student_status[i] = null;
                    }
                }

                return student_status;

                    }
            
            set { student_status = value; }
        }
    
        /// <summary>
        /// 敵ステータス
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public BattleEnemyStatusData[] EnemyStatus
        {
            get {

                // Same filtering, applied to the enemy list.
                for (int i = 0; i < enemy_status.Length; i++)
                {
                    if (enemy_status[i] == null || !enemy_status[i].ThisIsNotNull)
                    {
                        enemy_status[i] = null;
                    }
                }

                return enemy_status;

                    }
            
            set { enemy_status = value; }
        }
    
        /// <summary>
        /// 妖怪カードのドロー順（BEFORE：最新の物、AFTER：次に使用する物）
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public EjectedYokaiCardData[] EjectOrder
        {
            get {

                // Same filtering, so a null slot in the draw order marks an invalid entry, not the
                // end of the sequence.
                for (int i = 0; i < eject_order.Length; i++)
                {
                    if (eject_order[i] == null || !eject_order[i].ThisIsNotNull)
                    {
                        eject_order[i] = null;
                    }
                }

                return eject_order;

                    }
            
            set { eject_order = value; }
        }
    
        /// <summary>
        /// 戦闘の記録（配列の終わりから最新）
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public BattleSaveTurnData[] History
        {
            get {

                // Same filtering; slots keep their turn order after nulling.
                for (int i = 0; i < history.Length; i++)
                {
                    if (history[i] == null || !history[i].ThisIsNotNull)
                    {
                        history[i] = null;
                    }
                }

                return history;

                    }
            
            set { history = value; }
        }
     }
}

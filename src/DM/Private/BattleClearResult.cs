/*
 * Describes everything a cleared battle changed: updated quests, user status, items, student and
 * yokai cards and their albums, and mission statistics. It also holds gained experience, coins,
 * AP, reward items and two flags. Fields are set through the constructor or individual setters.
 * Every array getter walks its backing array, overwrites each element that is null or lacks the
 * present flag with null, and returns that same array, so the length never shrinks and callers
 * must skip null slots. UpdatedUserStatus applies the same check to a single object and returns
 * null when the flag is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘クリア時のリザルトデータ
    /// </summary>
    [Serializable]
    public class BattleClearResult : ApiParamBase
    {
        /// <summary>
        /// Every array field in this class must be non-null before its getter is read, because each
        /// getter reads Length first.
        /// </summary>
        [SerializeField]
        private Quest[] updated_quests;
        [SerializeField]
        private UserStatus updated_user_status;
        [SerializeField]
        private UserItem[] updated_items;
        [SerializeField]
        private StudentCard[] updated_students;
        [SerializeField]
        private StudentCardAlbum[] updated_student_albums;
        [SerializeField]
        private YokaiCard[] updated_yokais;
        [SerializeField]
        private YokaiCardAlbum[] updated_yokai_albums;
        [SerializeField]
        private MissionStatistic[] updated_mission_statistics;
        [SerializeField]
        private int guild_bonus;
        [SerializeField]
        private int gained_exp;
        [SerializeField]
        private int gained_coin;
        [SerializeField]
        private int gained_ap;
        [SerializeField]
        private BattleClearItem[] gained_items;
        [SerializeField]
        private bool exist_sent_present_box;
        /// <summary>
        /// Plain flag for the quest as a whole, unrelated to the IsAdditional flag on individual
        /// gained items.
        /// </summary>
        [SerializeField]
        private bool is_first_clear;

        /// <summary>
        /// Stores each argument by reference and copies no arrays, so the caller's arrays and these
        /// fields are the same objects, and the getters' nulling shows through both.
        /// </summary>
        public BattleClearResult(Quest[] updated_quests, UserStatus updated_user_status, UserItem[] updated_items, StudentCard[] updated_students, StudentCardAlbum[] updated_student_albums, YokaiCard[] updated_yokais, YokaiCardAlbum[] updated_yokai_albums, MissionStatistic[] updated_mission_statistics, int guild_bonus, int gained_exp, int gained_coin, int gained_ap, BattleClearItem[] gained_items, bool exist_sent_present_box, bool is_first_clear)
        {

            // Raised before the fields are copied; this is what lets
            // BattleSaveResponse.ClearResult return this object instead of null.
            ThisIsNotNull = true;
        
            this.updated_quests = updated_quests;
            this.updated_user_status = updated_user_status;
            this.updated_items = updated_items;
            this.updated_students = updated_students;
            this.updated_student_albums = updated_student_albums;
            this.updated_yokais = updated_yokais;
            this.updated_yokai_albums = updated_yokai_albums;
            this.updated_mission_statistics = updated_mission_statistics;
            this.guild_bonus = guild_bonus;
            this.gained_exp = gained_exp;
            this.gained_coin = gained_coin;
            this.gained_ap = gained_ap;
            this.gained_items = gained_items;
            this.exist_sent_present_box = exist_sent_present_box;
            this.is_first_clear = is_first_clear;
        }
        
    
        /// <summary>
        /// 更新したクエスト一覧
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public Quest[] UpdatedQuests
        {
            get {

                // Requires updated_quests to be non-null; an empty array returns at once,
                // unchanged.
                for (int i = 0; i < updated_quests.Length; i++)
                {
                    if (updated_quests[i] == null || !updated_quests[i].ThisIsNotNull)
                    {
                        // Only the slot is cleared; the element object itself is untouched and the
                        // array keeps its length. Example: [q1, null, q2] with q2 unflagged
                        // becomes [q1, null, null].
                        updated_quests[i] = null;
                    }
                }

                // Returns the live backing array, not a copy, so a caller's edits change this
                // object and later reads see the earlier nulling.
                return updated_quests;

                    }
            
            // Replaces the reference without any check; filtering happens on the next read.
            set { updated_quests = value; }
        }
    
        /// <summary>
        /// 獲得したアイテムの情報（AP, コイン,経験値, マネー, プレミアムモネー含む）
        /// </summary>
         public UserStatus UpdatedUserStatus
        {
            // Requires a non-null field; a status whose present flag is false reads as null.
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { updated_user_status = value; }
        }
    
        /// <summary>
        /// 獲得したアイテム一覧
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public UserItem[] UpdatedItems
        {
            get {

                // Same in-place filtering as UpdatedQuests, applied to the updated item list.
                for (int i = 0; i < updated_items.Length; i++)
                {
                    if (updated_items[i] == null || !updated_items[i].ThisIsNotNull)
                    {
                        updated_items[i] = null;
                    }
                }

                return updated_items;

                    }
            
            set { updated_items = value; }
        }
    
        /// <summary>
        /// 獲得した生徒カード一覧
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public StudentCard[] UpdatedStudents
        {
            get {

                // Same filtering as UpdatedQuests; a null slot marks an invalid student entry, not
                // the end of the list.
                for (int i = 0; i < updated_students.Length; i++)
                {
                    if (updated_students[i] == null || !updated_students[i].ThisIsNotNull)
                    {
                        updated_students[i] = null;
                    }
                }

                return updated_students;

                    }
            
            set { updated_students = value; }
        }
    
        /// <summary>
        /// 獲得した生徒カード図鑑
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public StudentCardAlbum[] UpdatedStudentAlbums
        {
            get {

                // Same filtering, applied to the student album entries.
                for (int i = 0; i < updated_student_albums.Length; i++)
                {
                    if (updated_student_albums[i] == null || !updated_student_albums[i].ThisIsNotNull)
                    {
                        updated_student_albums[i] = null;
                    }
                }

                return updated_student_albums;

                    }
            
            set { updated_student_albums = value; }
        }
    
        /// <summary>
        /// 獲得した妖怪カード一覧
        /// </summary>
         public YokaiCard[] UpdatedYokais
        {
            // Filters exactly like the annotated getters even though its summary has no note: null
            // or unflagged yokai entries become null.
            get {

                for (int i = 0; i < updated_yokais.Length; i++)
                {
                    if (updated_yokais[i] == null || !updated_yokais[i].ThisIsNotNull)
                    {
                        updated_yokais[i] = null;
                    }
                }

                return updated_yokais;

                    }
            
            set { updated_yokais = value; }
        }
    
        /// <summary>
        /// 獲得した妖怪カード図鑑
        /// </summary>
         public YokaiCardAlbum[] UpdatedYokaiAlbums
        {
            get {

                // Same filtering, also unannotated, applied to the yokai album entries.
                for (int i = 0; i < updated_yokai_albums.Length; i++)
                {
                    if (updated_yokai_albums[i] == null || !updated_yokai_albums[i].ThisIsNotNull)
                    {
                        updated_yokai_albums[i] = null;
                    }
                }

                return updated_yokai_albums;

                    }
            
            set { updated_yokai_albums = value; }
        }
    
        /// <summary>
        /// アチーブメント一覧（統計情報）
        /// </summary>
         public MissionStatistic[] UpdatedMissionStatistics
        {
            get {

                // Same filtering again; every array getter in this class follows this one pattern.
                for (int i = 0; i < updated_mission_statistics.Length; i++)
                {
                    if (updated_mission_statistics[i] == null || !updated_mission_statistics[i].ThisIsNotNull)
                    {
                        updated_mission_statistics[i] = null;
                    }
                }

                return updated_mission_statistics;

                    }
            
            set { updated_mission_statistics = value; }
        }
    
        /// <summary>
        /// 経験値のギルドボーナス
        /// </summary>
         public int GuildBonus
        {
            // Kept separate from gained_exp; this class never combines the two, so whether
            // gained_exp already includes the bonus is not settled here.
            get { return guild_bonus; }
            set { guild_bonus = value; }
        }
    
        /// <summary>
        /// 獲得経験値
        /// </summary>
         public int GainedExp
        {
            get { return gained_exp; }
            set { gained_exp = value; }
        }
    
        /// <summary>
        /// 獲得コイン
        /// </summary>
         public int GainedCoin
        {
            get { return gained_coin; }
            set { gained_coin = value; }
        }
    
        /// <summary>
        /// 獲得AP
        /// </summary>
         public int GainedAp
        {
            get { return gained_ap; }
            set { gained_ap = value; }
        }
    
        /// <summary>
        /// 獲得アイテム一覧
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public BattleClearItem[] GainedItems
        {
            get {

                // Same filtering; each surviving BattleClearItem still carries its own
                // is_additional flag, which separates extra drops from the first-clear reward.
                for (int i = 0; i < gained_items.Length; i++)
                {
                    if (gained_items[i] == null || !gained_items[i].ThisIsNotNull)
                    {
                        gained_items[i] = null;
                    }
                }

                return gained_items;

                    }
            
            set { gained_items = value; }
        }
    
        /// <summary>
        /// プレゼントボックスの未受領アイテム有無 true: 有, false: 無
        /// </summary>
         public bool ExistSentPresentBox
        {
            // Plain stored flag; unlike the arrays above, it has no filtering and no null case.
            get { return exist_sent_present_box; }
            set { exist_sent_present_box = value; }
        }
    
        /// <summary>
        /// クエストの初回クリア: true, 非初回クリア: false
        /// </summary>
         public bool IsFirstClear
        {
            get { return is_first_clear; }
            set { is_first_clear = value; }
        }
     }
}

/*
 * Reads card rows from the m_student_card table on SqliteDB's "default" connection and turns each
 * one into a read-only StudentCardMaster. Each object holds an id, a character id, a name key,
 * rarity, cost, a minimum and maximum for five stats, optional skill ids and an optional id for
 * the card after evolution. Get looks up one card by id and returns null when it is absent.
 * GetList returns all cards, or those selected by an appended SQL clause. Both methods repeat the
 * same column-to-parameter mapping, so a new or renamed column means editing the constructor, both
 * mappings and the property list together.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// s&dcg^
    /// </summary>
    public class StudentCardMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public StudentCardMaster
        (
            int        id                         ,
            int        characterMId               ,
            string     name                       ,
            int        rare                       ,
            int        cost                       ,
            int        hpMin                      ,
            int        hpMax                      ,
            int        offenseMin                 ,
            int        offenseMax                 ,
            int        defenceMin                 ,
            int        defenceMax                 ,
            int        avoidanceMin               ,
            int        avoidanceMax               ,
            int        deathResistanceMin         ,
            int        deathResistanceMax         ,
            int?       questSkill1MId             ,
            int?       questSkill2MId             ,
            int?       questSkill3MId             ,
            int?       gvgSkillMId                ,
            int?       studentCardMIdAfterEvolution   
        )
        {
            this.Id                         = id                        ;
            this.CharacterMId               = characterMId              ;
            // The raw key is stored in the lowercase name property; the Name property localizes it
            // when read.
            this.name                       = name                      ;
            this.Rare                       = rare                      ;
            this.Cost                       = cost                      ;
            // Each stat is kept as a separate minimum and maximum, exactly as read; nothing here
            // computes a value between them.
            this.HpMin                      = hpMin                     ;
            this.HpMax                      = hpMax                     ;
            this.OffenseMin                 = offenseMin                ;
            this.OffenseMax                 = offenseMax                ;
            this.DefenceMin                 = defenceMin                ;
            this.DefenceMax                 = defenceMax                ;
            this.AvoidanceMin               = avoidanceMin              ;
            this.AvoidanceMax               = avoidanceMax              ;
            this.DeathResistanceMin         = deathResistanceMin        ;
            this.DeathResistanceMax         = deathResistanceMax        ;
            // The three quest skill ids, the GvgSkill id and the evolution target are int?, so a
            // row with NULL in any of those columns keeps null here instead of zero.
            this.QuestSkill1MId             = questSkill1MId            ;
            this.QuestSkill2MId             = questSkill2MId            ;
            this.QuestSkill3MId             = questSkill3MId            ;
            this.GvgSkillMId                = gvgSkillMId               ;
            this.StudentCardMIdAfterEvolution   = studentCardMIdAfterEvolution  ;
        }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static StudentCardMaster Get(int id)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_student_card WHERE id = {0}";
            // The id is inserted as a decimal number: Get(42) runs "SELECT * FROM m_student_card
            // WHERE id = 42".
            sql = String.Format(sql                  , 
                                id );
            // Each row comes back as a dictionary from column name to boxed value. Indexing a
            // column the table does not have throws KeyNotFoundException.
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // A missing id gives null, which every caller has to handle.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // Only resultSet[0] is read. Required columns are unboxed as Int64, so a stored null
            // or a value of another type throws; the value is then narrowed to int. For the
            // nullable skill and evolution columns, the value is first unboxed as Int64?, which
            // turns a stored null into null; only otherwise is it converted to int?.
            StudentCardMaster studentCardMaster =
               new StudentCardMaster
               (
                    id:(int)(Int64)record["id"],
                    characterMId:(int)(Int64)record["character_m_id"],
                    name:(string)(String)record["name"],
                    rare:(int)(Int64)record["rare"],
                    cost:(int)(Int64)record["cost"],
                    hpMin:(int)(Int64)record["hp_min"],
                    hpMax:(int)(Int64)record["hp_max"],
                    offenseMin:(int)(Int64)record["offense_min"],
                    offenseMax:(int)(Int64)record["offense_max"],
                    defenceMin:(int)(Int64)record["defence_min"],
                    defenceMax:(int)(Int64)record["defence_max"],
                    avoidanceMin:(int)(Int64)record["avoidance_min"],
                    avoidanceMax:(int)(Int64)record["avoidance_max"],
                    deathResistanceMin:(int)(Int64)record["death_resistance_min"],
                    deathResistanceMax:(int)(Int64)record["death_resistance_max"],
                    questSkill1MId:(Int64?)record["quest_skill1_m_id"] == null ? null: (int?)(Int64?)record["quest_skill1_m_id"],
                    questSkill2MId:(Int64?)record["quest_skill2_m_id"] == null ? null: (int?)(Int64?)record["quest_skill2_m_id"],
                    questSkill3MId:(Int64?)record["quest_skill3_m_id"] == null ? null: (int?)(Int64?)record["quest_skill3_m_id"],
                    gvgSkillMId:(Int64?)record["gvg_skill_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill_m_id"],
                    studentCardMIdAfterEvolution:(Int64?)record["student_card_m_id_after_evolution"] == null ? null: (int?)(Int64?)record["student_card_m_id_after_evolution"]
               );

            // The caller gets a fresh object on every call; nothing is cached between lookups.
            return studentCardMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<StudentCardMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            // A null or empty condition selects the whole table.
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_student_card";
            }
            else
            {
                // condition is placed after the table name unchanged, so it must carry its own
                // keyword: "WHERE rare = 5" gives "SELECT * FROM m_student_card WHERE rare = 5".
                sql = string.Format("SELECT * FROM m_student_card {0}", condition);
            }
            // The whole query runs before any object is built. If one row fails to map, the
            // exception leaves the loop and no partial list is returned.
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var studentCardMasterList = new List<StudentCardMaster>();
            // Rows are added in the order the query returns them; without an ORDER BY in
            // condition, SQLite decides that order.
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             // This is the same mapping as in Get, and the two must stay identical so that equal
             // rows give equal objects. For example, a row with quest_skill2_m_id NULL and the
             // other skills set gets QuestSkill2MId null and ints for the rest.
             StudentCardMaster studentCardMaster =
                new StudentCardMaster
                (
                     id:(int)(Int64)record["id"],
                     characterMId:(int)(Int64)record["character_m_id"],
                     name:(string)(String)record["name"],
                     rare:(int)(Int64)record["rare"],
                     cost:(int)(Int64)record["cost"],
                     hpMin:(int)(Int64)record["hp_min"],
                     hpMax:(int)(Int64)record["hp_max"],
                     offenseMin:(int)(Int64)record["offense_min"],
                     offenseMax:(int)(Int64)record["offense_max"],
                     defenceMin:(int)(Int64)record["defence_min"],
                     defenceMax:(int)(Int64)record["defence_max"],
                     avoidanceMin:(int)(Int64)record["avoidance_min"],
                     avoidanceMax:(int)(Int64)record["avoidance_max"],
                     deathResistanceMin:(int)(Int64)record["death_resistance_min"],
                     deathResistanceMax:(int)(Int64)record["death_resistance_max"],
                     questSkill1MId:(Int64?)record["quest_skill1_m_id"] == null ? null: (int?)(Int64?)record["quest_skill1_m_id"],
                     questSkill2MId:(Int64?)record["quest_skill2_m_id"] == null ? null: (int?)(Int64?)record["quest_skill2_m_id"],
                     questSkill3MId:(Int64?)record["quest_skill3_m_id"] == null ? null: (int?)(Int64?)record["quest_skill3_m_id"],
                     gvgSkillMId:(Int64?)record["gvg_skill_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill_m_id"],
                     studentCardMIdAfterEvolution:(Int64?)record["student_card_m_id_after_evolution"] == null ? null: (int?)(Int64?)record["student_card_m_id_after_evolution"]
                );
             studentCardMasterList.Add(studentCardMaster);
            }

            // An empty table or an unmatched condition gives an empty list, never null, unlike
            // Get.
            return studentCardMasterList;
        }
        #endregion DAO
        /// <summary>
        /// ID
        /// </summary>
        public int Id                         { get; private set;}
        /// <summary>
        /// LNN^}^ID
        /// </summary>
        public int CharacterMId               { get; private set;}
        /// <summary>
        /// O
        /// </summary>
        public string name                       { get; private set;}
        /// <summary>
        /// Name calls the localizer on every read instead of once at construction, so it returns
        /// whatever Localizer.Localize gives for the stored key at that moment.
        /// </summary>
        public string Name
        {
            get
            {
                return Localizer.Localize (name);
            }
        }
        /// <summary>
        /// Ь
        /// </summary>
        public int Rare                       { get; private set;}
        /// <summary>
        /// R
        /// </summary>
        public int Cost                       { get; private set;}
        /// <summary>
        /// HPő
        /// </summary>
        public int HpMin                      { get; private set;}
        /// <summary>
        /// HPő
        /// </summary>
        public int HpMax                      { get; private set;}
        /// <summary>
        /// U͏ő
        /// </summary>
        public int OffenseMin                 { get; private set;}
        /// <summary>
        /// U͏ő
        /// </summary>
        public int OffenseMax                 { get; private set;}
        /// <summary>
        /// h䏗ő
        /// </summary>
        public int DefenceMin                 { get; private set;}
        /// <summary>
        /// h䏗ő
        /// </summary>
        public int DefenceMax                 { get; private set;}
        /// <summary>
        /// 𖕃ő
        /// </summary>
        public int AvoidanceMin               { get; private set;}
        /// <summary>
        /// 𖕃ő
        /// </summary>
        public int AvoidanceMax               { get; private set;}
        /// <summary>
        /// S𖳌ő
        /// </summary>
        public int DeathResistanceMin         { get; private set;}
        /// <summary>
        /// S𖳌ő
        /// </summary>
        public int DeathResistanceMax         { get; private set;}
        /// <summary>
        /// NGXgXŔŌĴeX^X\XLP1^}^ID
        /// </summary>
        public int? QuestSkill1MId             { get; private set;}
        /// <summary>
        /// NGXgXŔŌĴeX^X\XLP2^}^ID
        /// </summary>
        public int? QuestSkill2MId             { get; private set;}
        /// <summary>
        /// NGXgXŔŌĴeX^X\XLP3^}^ID
        /// </summary>
        public int? QuestSkill3MId             { get; private set;}
        /// <summary>
        /// GC^[v΍XgXŔŌĴeX^X\XL^}^ID
        /// </summary>
        public int? GvgSkillMId                { get; private set;}
        /// <summary>
        /// iJ[}^ID
        /// </summary>
        public int? StudentCardMIdAfterEvolution   { get; private set;}
    }
}

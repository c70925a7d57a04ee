/*
 * Reads rows of m_yokai_card on SqliteDB's "default" connection into read-only YokaiCardMaster
 * objects. Each object carries an id, a character id, a name key, rarity, cost, a minimum and
 * maximum for five stats, one required quest skill id, four optional GvgSkill ids and an optional
 * id for the card after evolution. Get looks up a single card by id and returns null if none
 * exists. GetList returns all cards, or those picked by an appended SQL clause. The constructor
 * and the two identical row mappings must change together when a column is added or renamed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace Product.DM.Private
{
    /// <summary>
    /// sĴgJ^.
    /// </summary>
    public class YokaiCardMaster
    {
        /// <summary>
        /// R
        /// </summary>
        public YokaiCardMaster
        (
            int        id                              ,
            int        characterMId                    ,
            string     name                            ,
            int        rare                            ,
            int        cost                            ,
            int        hpMin                           ,
            int        hpMax                           ,
            int        offenseMin                      ,
            int        offenseMax                      ,
            int        defenceMin                      ,
            int        defenceMax                      ,
            int        avoidanceMin                    ,
            int        avoidanceMax                    ,
            int        deathResistanceMin              ,
            int        deathResistanceMax              ,
            int        questSkill1MId                  ,
            int?       gvgSkill1MId                    ,
            int?       gvgSkill2MId                    ,
            int?       gvgSkill3MId                    ,
            int?       gvgSkill4MId                    ,
            int?       yokaiCardMIdAfterEvolution          
        )
        {
            this.Id                              = id                             ;
            this.CharacterMId                    = characterMId                   ;
            // The raw key is kept in the lowercase name property; Name localizes it on read.
            this.name                            = name                           ;
            this.Rare                            = rare                           ;
            this.Cost                            = cost                           ;
            // Each stat is stored as a minimum and maximum pair, exactly as read.
            this.HpMin                           = hpMin                          ;
            this.HpMax                           = hpMax                          ;
            this.OffenseMin                      = offenseMin                     ;
            this.OffenseMax                      = offenseMax                     ;
            this.DefenceMin                      = defenceMin                     ;
            this.DefenceMax                      = defenceMax                     ;
            this.AvoidanceMin                    = avoidanceMin                   ;
            this.AvoidanceMax                    = avoidanceMax                   ;
            this.DeathResistanceMin              = deathResistanceMin             ;
            this.DeathResistanceMax              = deathResistanceMax             ;
            // QuestSkill1MId is a plain int and its column is read as required, unlike the
            // optional quest skills of StudentCardMaster; a NULL in quest_skill1_m_id makes the
            // mapping throw.
            this.QuestSkill1MId                  = questSkill1MId                 ;
            // The four GvgSkill ids are int?, so each may be null independently of the others.
            this.GvgSkill1MId                    = gvgSkill1MId                   ;
            this.GvgSkill2MId                    = gvgSkill2MId                   ;
            this.GvgSkill3MId                    = gvgSkill3MId                   ;
            this.GvgSkill4MId                    = gvgSkill4MId                   ;
            // This is null when yokai_card_m_id_after_evolution holds NULL in the row.
            this.YokaiCardMIdAfterEvolution          = yokaiCardMIdAfterEvolution         ;
        }
        /// @endcond

        #region DAO
        /// <summary>
        /// ki
        /// </summary>
        /// <returns>XgXg^.(N: X)</returns>
        public static YokaiCardMaster Get(int id)
        {
            // 1`DB擾
            string sql = "SELECT * FROM m_yokai_card WHERE id = {0}";
            // Get(15) runs "SELECT * FROM m_yokai_card WHERE id = 15".
            sql = String.Format(sql                  , 
                                id );
            // The result is a list of dictionaries, one per row, keyed by column name; reading a
            // column the table lacks throws KeyNotFoundException.
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);
            // A missing id gives null, which callers must check.
            if (resultSet.Count == 0) return null;

            // 2`DB擾
            var record                        = resultSet[0];
            // Only resultSet[0] is read. Required columns are unboxed as Int64, which throws if
            // the stored value is null or another type, and then narrowed to int. The GvgSkill and
            // evolution columns are first unboxed as Int64? and compared with null, so a NULL
            // becomes null and any other value becomes int?.
            YokaiCardMaster yokaiCardMaster =
               new YokaiCardMaster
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
                    questSkill1MId:(int)(Int64)record["quest_skill1_m_id"],
                    gvgSkill1MId:(Int64?)record["gvg_skill1_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill1_m_id"],
                    gvgSkill2MId:(Int64?)record["gvg_skill2_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill2_m_id"],
                    gvgSkill3MId:(Int64?)record["gvg_skill3_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill3_m_id"],
                    gvgSkill4MId:(Int64?)record["gvg_skill4_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill4_m_id"],
                    yokaiCardMIdAfterEvolution:(Int64?)record["yokai_card_m_id_after_evolution"] == null ? null: (int?)(Int64?)record["yokai_card_m_id_after_evolution"]
               );

            // The object cannot be changed afterwards, because every setter is private.
            return yokaiCardMaster;
        }
        /// <summary>
        /// ki
        /// </summary>
        /// <param name="condition">:ȊŌǉ</param>
        /// <returns>XgXg^.(N: X)</returns>
        public static List<YokaiCardMaster> GetList(string condition = null)
        {
            // 1`DB擾
            string sql = string.Empty;
            // A null or empty condition selects the whole table.
            if (string.IsNullOrEmpty(condition))
            {
                sql = "SELECT * FROM m_yokai_card";
            }
            else
            {
                // condition is placed after the table name unchanged, so it must carry its own
                // keyword: "WHERE rare >= 4 ORDER BY id" gives "SELECT * FROM m_yokai_card WHERE
                // rare >= 4 ORDER BY id".
                sql = string.Format("SELECT * FROM m_yokai_card {0}", condition);
            }
            // The query runs in full before mapping starts. If one row fails to map, the exception
            // leaves the method and no partial list is returned.
            List<Dictionary<string, object>> resultSet = SqliteDB.Get("default").ExecuteQuery(sql);

            // 2`XgɊi[
            var yokaiCardMasterList = new List<YokaiCardMaster>();
            // Rows are added in the order the query returns them; without an ORDER BY in
            // condition, SQLite decides that order.
            for(int i = 0,length = resultSet.Count;i < length;i++)
            {
             var record                        = resultSet[i];
             // This is the same mapping as in Get, and both must stay in step. For example, a row
             // whose gvg_skill3_m_id is NULL while the other three are set gives GvgSkill3MId null
             // and ints for GvgSkill1MId, GvgSkill2MId and GvgSkill4MId.
             YokaiCardMaster yokaiCardMaster =
                new YokaiCardMaster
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
                     questSkill1MId:(int)(Int64)record["quest_skill1_m_id"],
                     gvgSkill1MId:(Int64?)record["gvg_skill1_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill1_m_id"],
                     gvgSkill2MId:(Int64?)record["gvg_skill2_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill2_m_id"],
                     gvgSkill3MId:(Int64?)record["gvg_skill3_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill3_m_id"],
                     gvgSkill4MId:(Int64?)record["gvg_skill4_m_id"] == null ? null: (int?)(Int64?)record["gvg_skill4_m_id"],
                     yokaiCardMIdAfterEvolution:(Int64?)record["yokai_card_m_id_after_evolution"] == null ? null: (int?)(Int64?)record["yokai_card_m_id_after_evolution"]
                );
             // Each row becomes its own new object; no object is shared between rows or calls.
             yokaiCardMasterList.Add(yokaiCardMaster);
            }

            // An empty table or an unmatched condition gives an empty list, never null, unlike
            // Get.
            return yokaiCardMasterList;
        }
        #endregion DAO
        /// <summary>
        /// ID
        /// </summary>
        public int Id                              { get; private set;}
        /// <summary>
        /// LNN^}^ID
        /// </summary>
        public int CharacterMId                    { get; private set;}
        /// <summary>
        /// O
        /// </summary>
        public string name                            { get; private set;}
        /// <summary>
        /// Name calls Localizer.Localize on the stored key each time it is read; nothing is cached.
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
        public int Rare                            { get; private set;}
        /// <summary>
        /// R
        /// </summary>
        public int Cost                            { get; private set;}
        /// <summary>
        /// HPő
        /// </summary>
        public int HpMin                           { get; private set;}
        /// <summary>
        /// HPő
        /// </summary>
        public int HpMax                           { get; private set;}
        /// <summary>
        /// U͏ő
        /// </summary>
        public int OffenseMin                      { get; private set;}
        /// <summary>
        /// U͏ő
        /// </summary>
        public int OffenseMax                      { get; private set;}
        /// <summary>
        /// h䏗ő
        /// </summary>
        public int DefenceMin                      { get; private set;}
        /// <summary>
        /// h䏗ő
        /// </summary>
        public int DefenceMax                      { get; private set;}
        /// <summary>
        /// 𖕃ő
        /// </summary>
        public int AvoidanceMin                    { get; private set;}
        /// <summary>
        /// 𖕃ő
        /// </summary>
        public int AvoidanceMax                    { get; private set;}
        /// <summary>
        /// S𖳌ő
        /// </summary>
        public int DeathResistanceMin              { get; private set;}
        /// <summary>
        /// S𖳌ő
        /// </summary>
        public int DeathResistanceMax              { get; private set;}
        /// <summary>
        /// NGXgXŔŌĴeX^X\XLP^}^ID
        /// </summary>
        public int QuestSkill1MId                  { get; private set;}
        /// <summary>
        /// GC^[v΍XgXŔŌĴeX^X\XLP^}^ID
        /// </summary>
        public int? GvgSkill1MId                    { get; private set;}
        /// <summary>
        /// GC^[v΍XgXŔŌĴeX^X\XLQ^}^ID
        /// </summary>
        public int? GvgSkill2MId                    { get; private set;}
        /// <summary>
        /// GC^[v΍XgXŔŌĴeX^X\XLR^}^ID
        /// </summary>
        public int? GvgSkill3MId                    { get; private set;}
        /// <summary>
        /// GC^[v΍XgXŔŌĴeX^X\XLS^}^ID
        /// </summary>
        public int? GvgSkill4MId                    { get; private set;}
        /// <summary>
        /// iJ[}^ID
        /// </summary>
        public int? YokaiCardMIdAfterEvolution          { get; private set;}
    }
}

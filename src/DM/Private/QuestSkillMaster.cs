/*
 * Reads rows of the m_quest_skill table from the SQLite database registered as "default" and turns
 * each row into an immutable QuestSkillMaster. Each object holds a skill's SP, its turn count, its
 * asset and four effect slots. Get formats a query for one id and maps the first returned row, or
 * returns null when nothing matches. GetList appends an optional caller-supplied clause and maps
 * every row in the order the query returns them. Both methods repeat the same
 * column-to-constructor mapping, so a column change must be made in Get, in GetList and in the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class QuestSkillMaster
    {
        public int Id { get; private set; }
        /// <summary>
        /// Raw key as stored in the name column; Name passes it through Localizer.Localize on every
        /// access, with nothing cached in this class, and description and Description work the same
        /// way.
        /// </summary>
        public string name { get; private set; }
        public string Name { get { return Localizer.Localize(name); } }
        public string description { get; private set; }
        public string Description { get { return Localizer.Localize(description); } }
        public int Sp { get; private set; }
        public string AssetPath { get; private set; }
        public int EffectTurn { get; private set; }
        public QuestSkillEffectType Effect1Type { get; private set; }
        public QuestSkillEffectScope Effect1Scope { get; private set; }
        public QuestSkillEffectTarget Effect1Target { get; private set; }
        /// <summary>
        /// Slot 1 values are non-nullable, unlike slots 2 to 4, so the effect1_value_min and
        /// effect1_value_max columns must hold an integer in every row or the row mapping throws.
        /// </summary>
        public int Effect1ValueMin { get; private set; }
        public int Effect1ValueMax { get; private set; }
        public string Effect1AssetPath { get; private set; }
        public QuestSkillEffectType Effect2Type { get; private set; }
        public QuestSkillEffectScope Effect2Scope { get; private set; }
        public QuestSkillEffectTarget Effect2Target { get; private set; }
        /// <summary>
        /// Null when the column comes back as null, which the nullable cast in Get and GetList
        /// allows; the type, scope and target of this slot are still non-nullable and must be
        /// present in the row.
        /// </summary>
        public int? Effect2ValueMin { get; private set; }
        public int? Effect2ValueMax { get; private set; }
        public string Effect2AssetPath { get; private set; }
        public QuestSkillEffectType Effect3Type { get; private set; }
        public QuestSkillEffectScope Effect3Scope { get; private set; }
        public QuestSkillEffectTarget Effect3Target { get; private set; }
        public int? Effect3ValueMin { get; private set; }
        public int? Effect3ValueMax { get; private set; }
        public string Effect3AssetPath { get; private set; }
        public QuestSkillEffectType Effect4Type { get; private set; }
        public QuestSkillEffectScope Effect4Scope { get; private set; }
        public QuestSkillEffectTarget Effect4Target { get; private set; }
        public int? Effect4ValueMin { get; private set; }
        public int? Effect4ValueMax { get; private set; }
        public string Effect4AssetPath { get; private set; }

        /// <summary>
        /// Stores each argument unchanged with no validation, so a Min greater than its Max, or an
        /// integer with no matching enum member, is kept as given.
        /// </summary>
        public QuestSkillMaster(int id, string name, string description, int sp, string assetPath, int effectTurn, QuestSkillEffectType effect1Type, QuestSkillEffectScope effect1Scope, QuestSkillEffectTarget effect1Target, int effect1ValueMin, int effect1ValueMax, string effect1AssetPath, QuestSkillEffectType effect2Type, QuestSkillEffectScope effect2Scope, QuestSkillEffectTarget effect2Target, int? effect2ValueMin, int? effect2ValueMax, string effect2AssetPath, QuestSkillEffectType effect3Type, QuestSkillEffectScope effect3Scope, QuestSkillEffectTarget effect3Target, int? effect3ValueMin, int? effect3ValueMax, string effect3AssetPath, QuestSkillEffectType effect4Type, QuestSkillEffectScope effect4Scope, QuestSkillEffectTarget effect4Target, int? effect4ValueMin, int? effect4ValueMax, string effect4AssetPath)
        {
            Id = id;
            this.name = name;
            this.description = description;
            Sp = sp;
            AssetPath = assetPath;
            EffectTurn = effectTurn;
            Effect1Type = effect1Type;
            Effect1Scope = effect1Scope;
            Effect1Target = effect1Target;
            Effect1ValueMin = effect1ValueMin;
            Effect1ValueMax = effect1ValueMax;
            Effect1AssetPath = effect1AssetPath;
            Effect2Type = effect2Type;
            Effect2Scope = effect2Scope;
            Effect2Target = effect2Target;
            Effect2ValueMin = effect2ValueMin;
            Effect2ValueMax = effect2ValueMax;
            Effect2AssetPath = effect2AssetPath;
            Effect3Type = effect3Type;
            Effect3Scope = effect3Scope;
            Effect3Target = effect3Target;
            Effect3ValueMin = effect3ValueMin;
            Effect3ValueMax = effect3ValueMax;
            Effect3AssetPath = effect3AssetPath;
            Effect4Type = effect4Type;
            Effect4Scope = effect4Scope;
            Effect4Target = effect4Target;
            Effect4ValueMin = effect4ValueMin;
            Effect4ValueMax = effect4ValueMax;
            Effect4AssetPath = effect4AssetPath;
        }

        public static QuestSkillMaster Get(int id)
        {
            // Example: id 42 gives SELECT * FROM m_quest_skill WHERE id = 42, since the int is
            // formatted into the text as a plain integer literal.
            var query = "SELECT * FROM m_quest_skill WHERE id = {0}";
            query = String.Format(query, id);

            var result = SqliteDB.Get("default").ExecuteQuery(query);
            // No matching row yields null rather than an exception, so callers must check the
            // result before use.
            if (result.Count == 0)
            {
                return null;
            }
            else
            {
                // If several rows share the id, only the first row returned is used and the rest
                // are ignored.
                Dictionary<string, object> values = result[0];
                // SQLite integers arrive boxed as long, so each one is unboxed to long before
                // narrowing to int or to the enum; unboxing straight to int would throw
                // InvalidCastException. The (long?) casts accept only a boxed long or null.
                return new QuestSkillMaster((int)(long)values["id"], (string)values["name"], (string)values["description"], (int)(long)values["sp"], (string)values["asset_path"], (int)(long)values["effect_turn"], (QuestSkillEffectType)(int)(long)values["effect1_type"], (QuestSkillEffectScope)(int)(long)values["effect1_scope"], (QuestSkillEffectTarget)(int)(long)values["effect1_target"], (int)(long)values["effect1_value_min"], (int)(long)values["effect1_value_max"], (string)values["effect1_asset_path"], (QuestSkillEffectType)(int)(long)values["effect2_type"], (QuestSkillEffectScope)(int)(long)values["effect2_scope"], (QuestSkillEffectTarget)(int)(long)values["effect2_target"], (int?)(long?)values["effect2_value_min"], (int?)(long?)values["effect2_value_max"], (string)values["effect2_asset_path"], (QuestSkillEffectType)(int)(long)values["effect3_type"], (QuestSkillEffectScope)(int)(long)values["effect3_scope"], (QuestSkillEffectTarget)(int)(long)values["effect3_target"], (int?)(long?)values["effect3_value_min"], (int?)(long?)values["effect3_value_max"], (string)values["effect3_asset_path"], (QuestSkillEffectType)(int)(long)values["effect4_type"], (QuestSkillEffectScope)(int)(long)values["effect4_scope"], (QuestSkillEffectTarget)(int)(long)values["effect4_target"], (int?)(long?)values["effect4_value_min"], (int?)(long?)values["effect4_value_max"], (string)values["effect4_asset_path"]);
            }
        }

        /// <summary>
        /// condition is pasted verbatim after the table name, so it must be a complete SQL clause;
        /// null or empty returns the whole table.
        /// </summary>
        public static List<QuestSkillMaster> GetList(string condition = null)
        {
            var query = string.Empty;
            if (String.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_quest_skill";
            }
            else
            {
                // Example: WHERE sp >= 10 ORDER BY id gives SELECT * FROM m_quest_skill WHERE sp
                // >= 10 ORDER BY id.
                query = String.Format("SELECT * FROM m_quest_skill {0}", condition);
            }

            var result = SqliteDB.Get("default").ExecuteQuery(query);

            // An empty result gives an empty list, never null.
            var resultList = new List<QuestSkillMaster>();
            for (int i = 0, imax = result.Count; i < imax; i++)
            {
                var values = result[i];
                // Same mapping as Get; keep the two in step when columns change.
                resultList.Add(new QuestSkillMaster((int)(long)values["id"], (string)values["name"], (string)values["description"], (int)(long)values["sp"], (string)values["asset_path"], (int)(long)values["effect_turn"], (QuestSkillEffectType)(int)(long)values["effect1_type"], (QuestSkillEffectScope)(int)(long)values["effect1_scope"], (QuestSkillEffectTarget)(int)(long)values["effect1_target"], (int)(long)values["effect1_value_min"], (int)(long)values["effect1_value_max"], (string)values["effect1_asset_path"], (QuestSkillEffectType)(int)(long)values["effect2_type"], (QuestSkillEffectScope)(int)(long)values["effect2_scope"], (QuestSkillEffectTarget)(int)(long)values["effect2_target"], (int?)(long?)values["effect2_value_min"], (int?)(long?)values["effect2_value_max"], (string)values["effect2_asset_path"], (QuestSkillEffectType)(int)(long)values["effect3_type"], (QuestSkillEffectScope)(int)(long)values["effect3_scope"], (QuestSkillEffectTarget)(int)(long)values["effect3_target"], (int?)(long?)values["effect3_value_min"], (int?)(long?)values["effect3_value_max"], (string)values["effect3_asset_path"], (QuestSkillEffectType)(int)(long)values["effect4_type"], (QuestSkillEffectScope)(int)(long)values["effect4_scope"], (QuestSkillEffectTarget)(int)(long)values["effect4_target"], (int?)(long?)values["effect4_value_min"], (int?)(long?)values["effect4_value_max"], (string)values["effect4_asset_path"]));
            }

            return resultList;
        }
    }
}

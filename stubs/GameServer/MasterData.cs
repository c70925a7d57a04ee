// Stand-in for the game's server: the master data as the server reads it. The same rows the
// client downloads (built by MasterDb from data/master.sql), with the lookups the handlers use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    /// <summary>One row of a master table.</summary>
    public sealed class Row
    {
        readonly Dictionary<string, object> values;
        public Row(Dictionary<string, object> values) { this.values = values; }

        public object this[string column] => values[column];
        public long Long(string column) => values[column] == null ? 0 : Convert.ToInt64(values[column]);
        public int Int(string column) => (int)Long(column);
        public int? IntOrNull(string column) => values[column] == null ? (int?)null : Int(column);
        public string Str(string column) => values[column] == null ? null : Convert.ToString(values[column], System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class MasterData
    {
        readonly Dictionary<string, List<Row>> tables;

        /// <summary>The keyed SQLCipher file served as AppConfig.DbApiFileName.</summary>
        public byte[] DbBytes { get; }

        /// <summary>The m_version row: what account/master_version answers.</summary>
        public int Version { get; }

        /// <summary>The folder of bundles with content (data/bundles, beside master.sql): a data asset's bundle (splitinfo).</summary>
        readonly string bundleFolder;

        MasterData(Dictionary<string, List<Row>> tables, byte[] dbBytes, string bundleFolder)
        {
            this.tables = tables;
            DbBytes = dbBytes;
            this.bundleFolder = bundleFolder;
            Version = Table("m_version").Select(r => r.Int("version")).First();
        }

        /// <summary>Builds the keyed DB from <paramref name="sqlPath"/> in a temporary folder and reads it back.</summary>
        public static MasterData Load(string sqlPath, string key)
        {
            var dir = Path.Combine(Path.GetTempPath(), "gameserver-" + Environment.ProcessId + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            try
            {
                var dbPath = Path.Combine(dir, "client_master.db");
                var raw = MasterDb.Build(sqlPath, dbPath, key);
                var tables = raw.ToDictionary(kv => kv.Key, kv => kv.Value.Select(r => new Row(r)).ToList());
                // A master written elsewhere (a test's variant) takes the bundles beside the repository's.
                var bundles = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(sqlPath)), "bundles");
                if (!Directory.Exists(bundles)) { bundles = Path.Combine(Path.GetDirectoryName(GameServerHost.FindMasterSql()), "bundles"); }
                return new MasterData(tables, File.ReadAllBytes(dbPath), bundles);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        public IReadOnlyList<Row> Table(string name) => tables.TryGetValue(name, out var rows) ? rows : (IReadOnlyList<Row>)Array.Empty<Row>();

        // ---- m_parameter (AppParameter) ----
        public string Param(string key) => Table("m_parameter").FirstOrDefault(r => r.Str("param_key") == key)?.Str("param");
        public int IntParam(string key, int fallback = 0) => int.TryParse(Param(key), out var v) ? v : fallback;
        /// <summary>KEY1, KEY2, ... while they exist.</summary>
        public List<int> IntParams(string prefix)
        {
            var list = new List<int>();
            for (var i = 1; Param(prefix + i) != null; i++) { list.Add(IntParam(prefix + i)); }
            return list;
        }

        // ---- texts (Localizer reads the ja column) ----
        public string Text(string dicKey) => Table("m_dictionary").FirstOrDefault(r => r.Str("dic_key") == dicKey)?.Str("ja") ?? dicKey;

        // ---- lookups by id ----
        public Row Item(int id) => Table("m_item").FirstOrDefault(r => r.Int("id") == id);
        public Row UserLevel(int level) => Table("m_user_level").FirstOrDefault(r => r.Int("level") == level);
        public Row StudentCard(int id) => Table("m_student_card").FirstOrDefault(r => r.Int("id") == id);
        public Row YokaiCard(int id) => Table("m_yokai_card").FirstOrDefault(r => r.Int("id") == id);
        public Row Mission(int id) => Table("m_mission").FirstOrDefault(r => r.Int("id") == id);

        public int MaxStamina(int level) => UserLevel(level)?.Int("stamina") ?? 0;

        /// <summary>Whether a row with start/end columns is open at <paramref name="now"/> (a NULL end is open-ended).</summary>
        public static bool IsOpen(Row row, long now, string start = "start_at", string end = "end_at")
        {
            var s = row[start] == null ? long.MinValue : row.Long(start);
            var e = row[end] == null ? long.MaxValue : row.Long(end);
            return s <= now && now < e;
        }

        // ---- asset bundles ----
        /// <summary>The bundle row whose path is <paramref name="path"/> (e.g. "android/font").</summary>
        public Row BundleByPath(string path) => Table("m_asset_bundle").FirstOrDefault(r => r.Str("path") == path);

        /// <summary>The file of a bundle (whose SHA-1 is the hash column): data/bundles/NAME where a bundle holds data, else a
        /// placeholder, the UTF-8 bytes of its name.</summary>
        public byte[] BundleBytes(Row bundle)
        {
            var file = Path.Combine(bundleFolder, bundle.Str("name"));
            return File.Exists(file) ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes(bundle.Str("name"));
        }

        /// <summary>Rows whose hash is not the SHA-1 of their placeholder file: the client would reject those downloads.</summary>
        public IEnumerable<string> BundlesWithWrongHash()
        {
            foreach (var row in Table("m_asset_bundle"))
            {
                var sha1 = Convert.ToHexString(SHA1.HashData(BundleBytes(row))).ToLowerInvariant();
                if (sha1 != row.Str("hash")) { yield return row.Str("name"); }
            }
        }
    }
}

/*
 * Turns rows of m_enemy in the SqliteDB database named default into enemy records. Each record
 * holds base stats, rewards, a model asset path and four action slots. Every slot pairs an action
 * ID and a selection rate with a requirement type and a requirement value string. Slot 1 is
 * required, while slots 2 to 4 have a nullable ID and rate. Get returns one enemy by ID, or null.
 * GetList returns all enemies, or those filtered by a raw trailing clause. Both methods map the
 * columns identically.
 */
namespace Product.DM.Private
{
	/// <summary>
	///     <para>敵キャラマスタ</para>
	///     <para>各敵キャラの基礎情報の設定</para>
	/// </summary>
	public class EnemyMaster
	{
		/// <summary>
		/// <para>コンストラクタ</para>
		/// </summary>
		/// <param name="id">敵キャラID（PK）</param>
		/// <param name="name">名称</param>
		/// <param name="hp">HP</param>
		/// <param name="offense">物理攻撃</param>
		/// <param name="defence">防御</param>
		/// <param name="avoidance">回避</param>
		/// <param name="deathResistance">確死回避</param>
		/// <param name="assetPath">インゲームモデル</param>
		/// <param name="exp">獲得経験値</param>
		/// <param name="coin">コイン獲得数</param>
		/// <param name="ap">AP</param>
		/// <param name="act1MId">行動1</param>
		/// <param name="act1Rate">行動1抽選率</param>
		/// <param name="act1RequirementType">行動1実行時条件</param>
		/// <param name="act1RequirementTypeVariable">条件指定値</param>
		/// <param name="act2MId">行動2</param>
		/// <param name="act2Rate">行動2抽選率</param>
		/// <param name="act2RequirementType">行動2実行時条件</param>
		/// <param name="act2RequirementTypeVariable">条件指定値</param>
		/// <param name="act3MId">行動3</param>
		/// <param name="act3Rate">行動3抽選率</param>
		/// <param name="act3RequirementType">行動3実行時条件</param>
		/// <param name="act3RequirementTypeVariable">条件指定値</param>
		/// <param name="act4MId">行動4</param>
		/// <param name="act4Rate">行動4抽選率</param>
		/// <param name="act4RequirementType">行動4実行時条件</param>
		/// <param name="act4RequirementTypeVariable">条件指定値</param>
		public EnemyMaster(
			int id,
			string name,
			int hp,
			int offense,
			int defence,
			int avoidance,
			int deathResistance,
			string assetPath,
			int exp,
			int coin,
			int ap,
			int act1MId,
			int act1Rate,
			EnemyActRequirementType act1RequirementType,
			string act1RequirementTypeVariable,
			int? act2MId,
			int? act2Rate,
			EnemyActRequirementType act2RequirementType,
			string act2RequirementTypeVariable,
			int? act3MId,
			int? act3Rate,
			EnemyActRequirementType act3RequirementType,
			string act3RequirementTypeVariable,
			int? act4MId,
			int? act4Rate,
			EnemyActRequirementType act4RequirementType,
			string act4RequirementTypeVariable)
		{
			// Every argument is stored unchanged. Nothing ties a null slot ID to a null rate, or
			// to that slot's requirement type.
			this.Id = id;
			this.name = name;
			this.Hp = hp;
			this.Offense = offense;
			this.Defence = defence;
			this.Avoidance = avoidance;
			this.DeathResistance = deathResistance;
			this.AssetPath = assetPath;
			this.Exp = exp;
			this.Coin = coin;
			this.Ap = ap;
			this.Act1MId = act1MId;
			this.Act1Rate = act1Rate;
			this.Act1RequirementType = act1RequirementType;
			this.Act1RequirementTypeVariable = act1RequirementTypeVariable;
			this.Act2MId = act2MId;
			this.Act2Rate = act2Rate;
			this.Act2RequirementType = act2RequirementType;
			this.Act2RequirementTypeVariable = act2RequirementTypeVariable;
			this.Act3MId = act3MId;
			this.Act3Rate = act3Rate;
			this.Act3RequirementType = act3RequirementType;
			this.Act3RequirementTypeVariable = act3RequirementTypeVariable;
			this.Act4MId = act4MId;
			this.Act4Rate = act4Rate;
			this.Act4RequirementType = act4RequirementType;
			this.Act4RequirementTypeVariable = act4RequirementTypeVariable;
		}

		/// <summary>
		/// <para>EnemyMasterを取得します</para>
		/// </summary>
		/// <param name="id">敵キャラID（PK）</param>
		/// <returns>EnemyMaster</returns>
		public static EnemyMaster Get(int id)
		{
			// Get(7) runs SELECT * FROM m_enemy WHERE id = 7, and a missing enemy yields null.
			string query = @"SELECT * FROM m_enemy WHERE id = {0}";

			query = string.Format(
				query,
				id);

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			if (resultList.Count == 0)
			{
				return null;
			}

			// If several rows share the id, the first one returned is used and the rest are
			// ignored.
			var result = resultList[0];

			// Slot 1 columns are unboxed directly, so a null act1_m_id or act1_rate throws. For
			// slots 2 to 4, the ID and the rate are tested for null first and become null int?
			// values when they are null. The requirement type of every slot, including empty
			// slots, is unboxed as long without a null test, so each row needs an integer in all
			// four of those columns.
			return new EnemyMaster(
				(int)(long)result["id"],
				(string)result["name"],
				(int)(long)result["hp"],
				(int)(long)result["offense"],
				(int)(long)result["defence"],
				(int)(long)result["avoidance"],
				(int)(long)result["death_resistance"],
				(string)result["asset_path"],
				(int)(long)result["exp"],
				(int)(long)result["coin"],
				(int)(long)result["ap"],
				(int)(long)result["act1_m_id"],
				(int)(long)result["act1_rate"],
				(EnemyActRequirementType)(int)(long)result["act1_requirement_type"],
				(string)result["act1_requirement_type_variable"],
				(result["act2_m_id"] != null) ? (int)(long)result["act2_m_id"] : (int?)null,
				(result["act2_rate"] != null) ? (int)(long)result["act2_rate"] : (int?)null,
				(EnemyActRequirementType)(int)(long)result["act2_requirement_type"],
				(string)result["act2_requirement_type_variable"],
				(result["act3_m_id"] != null) ? (int)(long)result["act3_m_id"] : (int?)null,
				(result["act3_rate"] != null) ? (int)(long)result["act3_rate"] : (int?)null,
				(EnemyActRequirementType)(int)(long)result["act3_requirement_type"],
				(string)result["act3_requirement_type_variable"],
				(result["act4_m_id"] != null) ? (int)(long)result["act4_m_id"] : (int?)null,
				(result["act4_rate"] != null) ? (int)(long)result["act4_rate"] : (int?)null,
				(EnemyActRequirementType)(int)(long)result["act4_requirement_type"],
				(string)result["act4_requirement_type_variable"]
			);
		}

		/// <summary>
		/// <para>EnemyMasterList型の情報を取得します</para>
		/// </summary>
		/// <returns>EnemyMasterのList</returns>
		public static System.Collections.Generic.List<EnemyMaster> GetList(string condition = null)
		{
			var query = string.Empty;
			// A null or empty condition returns every enemy. For example, WHERE act4_m_id IS NOT
			// NULL keeps only the enemies that have a fourth action.
			if (string.IsNullOrEmpty(condition))
			{
				query = @"SELECT * FROM m_enemy";
			}
			else
			{
				// The condition follows the table name after one space, so it must be a complete
				// clause that starts with its own keyword.
				query = string.Format(@"SELECT * FROM m_enemy {0}", condition);
			}

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			// Each row becomes one EnemyMaster built exactly as in Get, so a change to the column
			// mapping has to be made in both places.
			var returnList = new System.Collections.Generic.List<EnemyMaster>();
			
			for (int i = 0, n = resultList.Count; i < n; i++)
			{
				var result = resultList[i];

				// Every (int)(long) step narrows a 64-bit value; in an unchecked context, an hp
				// stored as 2147483648 would read as -2147483648.
				returnList.Add(
					new EnemyMaster(
						(int)(long)result["id"],
						(string)result["name"],
						(int)(long)result["hp"],
						(int)(long)result["offense"],
						(int)(long)result["defence"],
						(int)(long)result["avoidance"],
						(int)(long)result["death_resistance"],
						(string)result["asset_path"],
						(int)(long)result["exp"],
						(int)(long)result["coin"],
						(int)(long)result["ap"],
						(int)(long)result["act1_m_id"],
						(int)(long)result["act1_rate"],
						(EnemyActRequirementType)(int)(long)result["act1_requirement_type"],
						(string)result["act1_requirement_type_variable"],
						(result["act2_m_id"] != null) ? (int)(long)result["act2_m_id"] : (int?)null,
						(result["act2_rate"] != null) ? (int)(long)result["act2_rate"] : (int?)null,
						(EnemyActRequirementType)(int)(long)result["act2_requirement_type"],
						(string)result["act2_requirement_type_variable"],
						(result["act3_m_id"] != null) ? (int)(long)result["act3_m_id"] : (int?)null,
						(result["act3_rate"] != null) ? (int)(long)result["act3_rate"] : (int?)null,
						(EnemyActRequirementType)(int)(long)result["act3_requirement_type"],
						(string)result["act3_requirement_type_variable"],
						(result["act4_m_id"] != null) ? (int)(long)result["act4_m_id"] : (int?)null,
						(result["act4_rate"] != null) ? (int)(long)result["act4_rate"] : (int?)null,
						(EnemyActRequirementType)(int)(long)result["act4_requirement_type"],
						(string)result["act4_requirement_type_variable"]
					)
				);
			}
			
			// The list is returned even when it is empty, so callers can iterate over it without a
			// null check.
			return returnList;
		}

		/// <summary>敵キャラID（PK）</summary>
		public int Id {
			get;
			private set;
		}

		/// <summary>名称</summary>
		public string name {
			get;
			private set;
		}

		/// <summary>名称</summary>
		public string Name {
			get
			{
				// Localizer.Localize runs on each read of Name, while the raw value stays in name.
				return Localizer.Localize(this.name);
			}
		}

		/// <summary>HP</summary>
		public int Hp {
			get;
			private set;
		}

		/// <summary>物理攻撃</summary>
		public int Offense {
			get;
			private set;
		}

		/// <summary>防御</summary>
		public int Defence {
			get;
			private set;
		}

		/// <summary>回避</summary>
		public int Avoidance {
			get;
			private set;
		}

		/// <summary>確死回避</summary>
		public int DeathResistance {
			get;
			private set;
		}

		/// <summary>インゲームモデル</summary>
		public string AssetPath {
			get;
			private set;
		}

		/// <summary>獲得経験値</summary>
		public int Exp {
			get;
			private set;
		}

		/// <summary>コイン獲得数</summary>
		public int Coin {
			get;
			private set;
		}

		/// <summary>AP</summary>
		public int Ap {
			get;
			private set;
		}

		/// <summary>行動1</summary>
		public int Act1MId {
			// This is always set, because slot 1 is read without a null test.
			get;
			private set;
		}

		/// <summary>行動1抽選率</summary>
		public int Act1Rate {
			// Kept exactly as read, since this class neither scales nor validates the rate.
			get;
			private set;
		}

		/// <summary>行動1実行時条件</summary>
		public EnemyActRequirementType Act1RequirementType {
			get;
			private set;
		}

		/// <summary>条件指定値</summary>
		public string Act1RequirementTypeVariable {
			get;
			private set;
		}

		/// <summary>行動2</summary>
		public int? Act2MId {
			// This is null when act2_m_id is null. Act2Rate is converted independently, so one can
			// be null while the other is not.
			get;
			private set;
		}

		/// <summary>行動2抽選率</summary>
		public int? Act2Rate {
			get;
			private set;
		}

		/// <summary>行動2実行時条件</summary>
		public EnemyActRequirementType Act2RequirementType {
			// This is set even when the slot has no action, from whatever integer
			// act2_requirement_type holds.
			get;
			private set;
		}

		/// <summary>条件指定値</summary>
		public string Act2RequirementTypeVariable {
			// Holds the raw string from the row; this class does not parse it.
			get;
			private set;
		}

		/// <summary>行動3</summary>
		public int? Act3MId {
			// This is null when act3_m_id is null, regardless of Act2MId, so slot 3 can be filled
			// while slot 2 is empty.
			get;
			private set;
		}

		/// <summary>行動3抽選率</summary>
		public int? Act3Rate {
			get;
			private set;
		}

		/// <summary>行動3実行時条件</summary>
		public EnemyActRequirementType Act3RequirementType {
			get;
			private set;
		}

		/// <summary>条件指定値</summary>
		public string Act3RequirementTypeVariable {
			get;
			private set;
		}

		/// <summary>行動4</summary>
		public int? Act4MId {
			get;
			private set;
		}

		/// <summary>行動4抽選率</summary>
		public int? Act4Rate {
			// This is null when act4_rate is null, and reading .Value on a null rate throws
			// InvalidOperationException.
			get;
			private set;
		}

		/// <summary>行動4実行時条件</summary>
		public EnemyActRequirementType Act4RequirementType {
			get;
			private set;
		}

		/// <summary>条件指定値</summary>
		public string Act4RequirementTypeVariable {
			get;
			private set;
		}

	}
}

/*
 * Loads enemy action definitions from m_enemy_act in the SqliteDB database named default. Each
 * action has a name, a category and scope given as enums, an effect value, a turn count and a
 * button texture path. Get returns the action for one ID, or null. GetList returns all actions, or
 * those matching a raw SQL clause placed after the table name. Name gives the localized form of
 * the stored name, and every other value is returned as stored.
 */
namespace Product.DM.Private
{
	/// <summary>
	///     <para>敵キャラ行動マスタ</para>
	///     <para>敵キャラの行動により発生する効果の設定</para>
	/// </summary>
	public class EnemyActMaster
	{
		/// <summary>
		/// <para>コンストラクタ</para>
		/// </summary>
		/// <param name="id">敵キャラ行動ID（PK）</param>
		/// <param name="name">名称</param>
		/// <param name="category">行動種類</param>
		/// <param name="scope">効果範囲</param>
		/// <param name="effectValue">効果値</param>
		/// <param name="effectTurn">効果発生ターン回数</param>
		/// <param name="effectAssetPath">効果ボタンのテクスチャアセットパス</param>
		public EnemyActMaster(
			int id,
			string name,
			EnemyActCategory category,
			EnemyActScope scope,
			int effectValue,
			int effectTurn,
			string effectAssetPath)
		{
			this.Id = id;
			this.name = name;
			this.Category = category;
			this.Scope = scope;
			this.EffectValue = effectValue;
			this.EffectTurn = effectTurn;
			this.EffectAssetPath = effectAssetPath;
		}

		/// <summary>
		/// <para>EnemyActMasterを取得します</para>
		/// </summary>
		/// <param name="id">敵キャラ行動ID（PK）</param>
		/// <returns>EnemyActMaster</returns>
		public static EnemyActMaster Get(int id)
		{
			// Get(12) sends SELECT * FROM m_enemy_act WHERE id = 12 to the database.
			string query = @"SELECT * FROM m_enemy_act WHERE id = {0}";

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

			var result = resultList[0];

			// category and scope are read as long, narrowed to int and cast to their enums, with
			// no check that the value names a defined member. effect_value and effect_turn are
			// narrowed the same way.
			return new EnemyActMaster(
				(int)(long)result["id"],
				(string)result["name"],
				(EnemyActCategory)(int)(long)result["category"],
				(EnemyActScope)(int)(long)result["scope"],
				(int)(long)result["effect_value"],
				(int)(long)result["effect_turn"],
				(string)result["effect_asset_path"]
			);
		}

		/// <summary>
		/// <para>EnemyActMasterList型の情報を取得します</para>
		/// </summary>
		/// <returns>EnemyActMasterのList</returns>
		public static System.Collections.Generic.List<EnemyActMaster> GetList(string condition = null)
		{
			var query = string.Empty;
			if (string.IsNullOrEmpty(condition))
			{
				query = @"SELECT * FROM m_enemy_act";
			}
			else
			{
				// The condition is inserted verbatim, so it needs its own keyword; for example,
				// WHERE category = 1.
				query = string.Format(@"SELECT * FROM m_enemy_act {0}", condition);
			}

			var resultList = SqliteDB.Get(
				"default")
				.ExecuteQuery(query);

			// The list starts empty and grows as rows are added, so zero rows give an empty list
			// rather than null.
			var returnList = new System.Collections.Generic.List<EnemyActMaster>();
			
			for (int i = 0, n = resultList.Count; i < n; i++)
			{
				var result = resultList[i];

				returnList.Add(
					new EnemyActMaster(
						(int)(long)result["id"],
						(string)result["name"],
						(EnemyActCategory)(int)(long)result["category"],
						(EnemyActScope)(int)(long)result["scope"],
						(int)(long)result["effect_value"],
						(int)(long)result["effect_turn"],
						(string)result["effect_asset_path"]
					)
				);
			}
			
			return returnList;
		}

		/// <summary>敵キャラ行動ID（PK）</summary>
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
				// The name is localized on each read, while the raw value stays in name.
				return Localizer.Localize(this.name);
			}
		}

		/// <summary>行動種類</summary>
		public EnemyActCategory Category {
			get;
			private set;
		}

		/// <summary>効果範囲</summary>
		public EnemyActScope Scope {
			get;
			private set;
		}

		/// <summary>効果値</summary>
		public int EffectValue {
			get;
			private set;
		}

		/// <summary>効果発生ターン回数</summary>
		public int EffectTurn {
			get;
			private set;
		}

		/// <summary>効果ボタンのテクスチャアセットパス</summary>
		public string EffectAssetPath {
			get;
			private set;
		}

	}
}

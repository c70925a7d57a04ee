/*
 * Maps rows of the m_story_character_episode table in the "default" SQLite database to objects
 * that each describe one episode of a character's story. An episode has localizable name and title
 * keys, the intimacy points and care level it requires, and the item id and amount it rewards. Get
 * looks up a row by character id plus story index and returns null when none exists. GetList
 * converts every row matched by an optional raw SQL tail.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_story_character_episodeテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class StoryCharacterEpisodeMaster
	{
		public int CharacterMId { get; private set; }

		public int StoryIndex { get; private set; }

		public string name { get; private set; }

		/// <summary>
		/// Name and Title localize their stored keys on each read, and the lowercase properties
		/// keep the raw keys.
		/// </summary>
		public string Name { get { return Localizer.Localize(name); } }

		public string title { get; private set; }

		public string Title { get { return Localizer.Localize(title); } }

		/// <summary>
		/// RequireIntimacyPoint and RequireCareLv are stored numbers only; no check against them is
		/// made in this class.
		/// </summary>
		public int RequireIntimacyPoint { get; private set; }

		public int RequireCareLv { get; private set; }

		public int RewardItemMId { get; private set; }

		public int RewardItemAmount { get; private set; }

		public StoryCharacterEpisodeMaster(int characterMId, int storyIndex, string name, string title, int requireIntimacyPoint, int requireCareLv, int rewardItemMId, int rewardItemAmount)
		{
			CharacterMId = characterMId;
			StoryIndex = storyIndex;
			this.name = name;
			this.title = title;
			RequireIntimacyPoint = requireIntimacyPoint;
			RequireCareLv = requireCareLv;
			RewardItemMId = rewardItemMId;
			RewardItemAmount = rewardItemAmount;
		}

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="characterMId">条件となるCharacterMId</param>
		/// <param name="storyIndex">条件となるStoryIndex</param>
		public static StoryCharacterEpisodeMaster Get(int characterMId, int storyIndex)
		{
			// The key has two parts, so Get(12, 3) runs SELECT * FROM m_story_character_episode
			// WHERE character_m_id = 12 AND story_index = 3, and only the first matching row is
			// used.
			string query = "SELECT * FROM m_story_character_episode WHERE character_m_id = {0} AND story_index = {1}";
			query = string.Format(query, characterMId, storyIndex);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// Every integer column is unboxed as long and narrowed to int; in an unchecked context
			// a stored value above int.MaxValue would wrap to a negative number.
			return new StoryCharacterEpisodeMaster((int)(long)record["character_m_id"], (int)(long)record["story_index"], (string)record["name"], (string)record["title"], (int)(long)record["require_intimacy_point"], (int)(long)record["require_care_lv"], (int)(long)record["reward_item_m_id"], (int)(long)record["reward_item_amount"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<StoryCharacterEpisodeMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_story_character_episode";
			}
			else
			{
				// A tail such as "WHERE character_m_id = 12 ORDER BY story_index" lists one
				// character's episodes in index order.
				query = string.Format("SELECT * FROM m_story_character_episode {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<StoryCharacterEpisodeMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new StoryCharacterEpisodeMaster((int)(long)record["character_m_id"], (int)(long)record["story_index"], (string)record["name"], (string)record["title"], (int)(long)record["require_intimacy_point"], (int)(long)record["require_care_lv"], (int)(long)record["reward_item_m_id"], (int)(long)record["reward_item_amount"] ));
			}

			return list;
		}
	}
}

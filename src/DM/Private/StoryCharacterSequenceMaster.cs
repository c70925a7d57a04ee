/*
 * Reads the m_story_character_sequence table from the "default" SQLite database into objects that
 * each describe one step of a character story: whether it can be skipped, a jump index and an
 * action id. Get finds a step by character id, story index and sequence index, and returns null
 * when none matches. GetList converts every row selected by an optional raw SQL tail. Both paths
 * turn the integer skippable column into a bool in the same way.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// クライアント側に保持されているテーブルをバイナリから参照するためのクラスを定義しています。
	/// また、そのクラスを使用して実際にバイナリを参照するためのメソッドを定義しています。
	/// </summary>
	/// <remarks>
	/// m_story_character_sequenceテーブルを定義したクラスです。
	/// 直接インスタンス化して使用することはありません。
	/// 特定の条件からインスタンスを取得するには、各staticメソッドを使用してください。
	/// </remarks>
	public class StoryCharacterSequenceMaster
	{
		public int CharacterMId { get; private set; }

		public int StoryIndex { get; private set; }

		public int SequenceIndex { get; private set; }

		public bool Skippable { get; private set; }

		public int JumpIndex { get; private set; }

		public int ActionMId { get; private set; }

		public StoryCharacterSequenceMaster(int characterMId, int storyIndex, int sequenceIndex, bool skippable, int jumpIndex, int actionMId)
		{
			CharacterMId = characterMId;
			StoryIndex = storyIndex;
			SequenceIndex = sequenceIndex;
			Skippable = skippable;
			JumpIndex = jumpIndex;
			ActionMId = actionMId;
		}

		/// <summary>
		/// 指定したパラメータのインスタンスを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンス</returns>
		/// <param name="characterMId">条件となるCharacterMId</param>
		/// <param name="storyIndex">条件となるStoryIndex</param>
		/// <param name="sequenceIndex">条件となるSequenceIndex</param>
		public static StoryCharacterSequenceMaster Get(int characterMId, int storyIndex, int sequenceIndex)
		{
			// The three key values are formatted into the text, so Get(12, 3, 0) matches
			// character_m_id = 12 AND story_index = 3 AND sequence_index = 0.
			string query = "SELECT * FROM m_story_character_sequence WHERE character_m_id = {0} AND story_index = {1} AND sequence_index = {2}";
			query = string.Format(query, characterMId, storyIndex, sequenceIndex);

			var result = SqliteDB.Get("default").ExecuteQuery(query);
			if(result.Count == 0)
			{
				return null;
			}

			var record = result[0];

			// skippable is stored as an integer and turned into a bool by comparing it with zero:
			// 0 gives false, and 1 or any other nonzero value gives true.
			return new StoryCharacterSequenceMaster((int)(long)record["character_m_id"], (int)(long)record["story_index"], (int)(long)record["sequence_index"], (long)record["skippable"] != 0L, (int)(long)record["jump_index"], (int)(long)record["action_m_id"] );
		}

		/// <summary>
		/// 指定した条件に合致するインスタンスのリストを返します。
		/// </summary>
		/// <returns>条件にあてはまるインスタンスのリスト</returns>
		/// <param name="condition">SQLクエリに使用する条件文</param>
		public static List<StoryCharacterSequenceMaster> GetList(string condition = null)
		{
			string query = string.Empty;
			if(string.IsNullOrEmpty(condition))
			{
				query = "SELECT * FROM m_story_character_sequence";
			}
			else
			{
				// A tail like "WHERE character_m_id = 12 AND story_index = 3 ORDER BY
				// sequence_index" returns one story's steps in index order.
				query = string.Format("SELECT * FROM m_story_character_sequence {0}", condition);
			}

			var result = SqliteDB.Get("default").ExecuteQuery(query);			
			var list = new List<StoryCharacterSequenceMaster>();

			for(int i = 0, count = result.Count; i < count; i++)
			{
				var record = result[i];

				list.Add(new StoryCharacterSequenceMaster((int)(long)record["character_m_id"], (int)(long)record["story_index"], (int)(long)record["sequence_index"], (long)record["skippable"] != 0L, (int)(long)record["jump_index"], (int)(long)record["action_m_id"] ));
			}

			return list;
		}
	}
}

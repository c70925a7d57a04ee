/*
 * Profile of a guild member, with the same fields as the applicant and other-user types plus guild
 * id, guild name, join time and last quest play time. Each property maps to one SerializeField
 * field, except TagItemMId, which wraps and unwraps the nullable tag id through an Int object.
 * Instances appear as a guild's leader, sub-leader and members.
 */
namespace Product.DM.Private
{
	[System.Serializable]
	public class GuildUser : ApiParamBase
	{
		[UnityEngine.SerializeField]
		private int id;
		
		[UnityEngine.SerializeField]
		private string name;
		
		[UnityEngine.SerializeField]
		private string name_after_at;
		
		[UnityEngine.SerializeField]
		private string message;
		
		/// <summary>
		/// The nullable tag item id is stored as an Int object, because Unity's serializer does not
		/// serialize Nullable&lt;T&gt; fields.
		/// </summary>
		[UnityEngine.SerializeField]
		private Int tag_item_m_id;
		
		[UnityEngine.SerializeField]
		private int favorite_character_m_id;
		
		[UnityEngine.SerializeField]
		private CharacterType profile_character_type;
		
		[UnityEngine.SerializeField]
		private int profile_card_m_id;
		
		[UnityEngine.SerializeField]
		private int level;
		
		/// <summary>
		/// 最終ログイン日時
		/// </summary>
		[UnityEngine.SerializeField]
		private int last_login_at;
		
		/// <summary>
		/// ギルドID
		/// </summary>
		[UnityEngine.SerializeField]
		private long guild_id;
		
		/// <summary>
		/// ギルド名
		/// </summary>
		[UnityEngine.SerializeField]
		private string guild_name;
		
		/// <summary>
		/// ギルド加入日時
		/// </summary>
		[UnityEngine.SerializeField]
		private long guild_joined_at;
		
		/// <summary>
		/// 最終クエストプレイ時間
		/// </summary>
		[UnityEngine.SerializeField]
		private long last_play_quest_at;

		/// <summary>
		/// Fourteen arguments fill the fourteen fields in declaration order. Only tag_item_m_id is
		/// converted, by wrapping the int? in a new Int.
		/// </summary>
		public GuildUser(int id, string name, string name_after_at, string message, int? tag_item_m_id, int favorite_character_m_id, CharacterType profile_character_type, int profile_card_m_id, int level, int last_login_at, long guild_id, string guild_name, long guild_joined_at, long last_play_quest_at)
		{
			n = true;
			this.id = id;
			this.name = name;
			this.name_after_at = name_after_at;
			this.message = message;
			this.tag_item_m_id = new Int(tag_item_m_id);
			this.favorite_character_m_id = favorite_character_m_id;
			this.profile_character_type = profile_character_type;
			this.profile_card_m_id = profile_card_m_id;
			this.level = level;
			this.last_login_at = last_login_at;
			this.guild_id = guild_id;
			this.guild_name = guild_name;
			this.guild_joined_at = guild_joined_at;
			this.last_play_quest_at = last_play_quest_at;
		}

		public int Id
		{
			get => this.id;
			set => this.id = value;
		}

		public string Name
		{
			get => this.name;
			set => this.name = value;
		}

		public string NameAfterAt
		{
			get => this.name_after_at;
			set => this.name_after_at = value;
		}

		public string Message
		{
			get => this.message;
			set => this.message = value;
		}

		public int? TagItemMId
		{
			// Precedence makes this (field?.ThisIsNotNull ?? false) ? Value : null. A null field
			// or a false ThisIsNotNull both yield null, and Value is read only after the check
			// passes.
			get => this.tag_item_m_id?.ThisIsNotNull ?? false ? tag_item_m_id.Value : default(int?);
			// The setter also wraps null, so assigning null leaves an Int object in the field
			// rather than a null reference.
			set => this.tag_item_m_id = new Int(value);
		}

		public int FavoriteCharacterMId
		{
			get => this.favorite_character_m_id;
			set => this.favorite_character_m_id = value;
		}

		public CharacterType ProfileCharacterType
		{
			get => this.profile_character_type;
			set => this.profile_character_type = value;
		}

		public int ProfileCardMId
		{
			get => this.profile_card_m_id;
			set => this.profile_card_m_id = value;
		}

		public int Level
		{
			get => this.level;
			set => this.level = value;
		}

		/// <summary>
		/// 最終ログイン日時
		/// </summary>
		public int LastLoginAt
		{
			// Stored as int, while GuildJoinedAt and LastPlayQuestAt are long.
			get => this.last_login_at;
			set => this.last_login_at = value;
		}

		/// <summary>
		/// ギルドID
		/// </summary>
		public long GuildId
		{
			// Guild ids are long here and in Guild.Id, while member ids are int.
			get => this.guild_id;
			set => this.guild_id = value;
		}

		/// <summary>
		/// ギルド名
		/// </summary>
		public string GuildName
		{
			get => this.guild_name;
			set => this.guild_name = value;
		}

		/// <summary>
		/// ギルド加入日時
		/// </summary>
		public long GuildJoinedAt
		{
			get => this.guild_joined_at;
			set => this.guild_joined_at = value;
		}

		/// <summary>
		/// 最終クエストプレイ時間
		/// </summary>
		public long LastPlayQuestAt
		{
			get => this.last_play_quest_at;
			set => this.last_play_quest_at = value;
		}
	}

}

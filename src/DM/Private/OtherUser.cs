/*
 * Another player's public profile: the ten fields shared with the applicant and guild member
 * types. Each sits behind a pass-through property except TagItemMId, which converts between int?
 * and the stored Int.
 */
namespace Product.DM.Private
{
	[System.Serializable]
	public class OtherUser : ApiParamBase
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
		/// Unity's serializer does not handle Nullable&lt;T&gt;, so the optional tag id is kept in
		/// an Int field instead.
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
		/// Wraps the int? tag id in a new Int even when it is null, so the field is filled after
		/// construction.
		/// </summary>
		public OtherUser(int id, string name, string name_after_at, string message, int? tag_item_m_id, int favorite_character_m_id, CharacterType profile_character_type, int profile_card_m_id, int level, int last_login_at)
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
			// A null field short-circuits through ?. and ?? to false, and the getter returns null.
			// Likewise, when ThisIsNotNull is false, the getter returns null without reading
			// Value.
			get => this.tag_item_m_id?.ThisIsNotNull ?? false ? tag_item_m_id.Value : default(int?);
			// Every assignment creates a new Int, so the previous wrapper object is replaced
			// rather than changed.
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
			get => this.last_login_at;
			set => this.last_login_at = value;
		}
	}
}

/*
 * Holds one guild applicant's profile as a serializable data object. The constructor fills every
 * private field, and each property reads or writes one field directly, except TagItemMId, which
 * converts between int? and the stored Int wrapper. Unity's serializer reads the private fields
 * marked SerializeField, so the snake_case field names, not the property names, are the serialized
 * keys.
 */
namespace Product.DM.Private
{
	[System.Serializable]
	public class ApplicantUser : ApiParamBase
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
		/// The nullable tag item id is kept as an Int object rather than as int?, because Unity's
		/// serializer does not handle Nullable&lt;T&gt; fields.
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
		/// 申請日時
		/// </summary>
		[UnityEngine.SerializeField]
		private long apply_at;

		/// <summary>
		/// Takes the tag item id as int? and always wraps it with new Int, so a null argument still
		/// leaves an Int instance in the field rather than a null reference.
		/// </summary>
		public ApplicantUser(int id, string name, string name_after_at, string message, int? tag_item_m_id, int favorite_character_m_id, CharacterType profile_character_type, int profile_card_m_id, int level, int last_login_at, long apply_at)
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
			this.apply_at = apply_at;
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
			// Because ?? binds before ?:, the test is (field?.ThisIsNotNull ?? false). A null
			// field gives false, so the getter returns null instead of throwing, and Value is
			// returned only when ThisIsNotNull is true.
			get => this.tag_item_m_id?.ThisIsNotNull ?? false ? tag_item_m_id.Value : default(int?);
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

		/// <summary>
		/// 申請日時
		/// </summary>
		public long ApplyAt
		{
			get => this.apply_at;
			set => this.apply_at = value;
		}
	}

}

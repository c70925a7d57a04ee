/*
 * Defines serializable request and response payloads for strengthening, limit-breaking and
 * evolving yokai cards and for user profile, icon, stamina, card-limit and tag-read calls. It also
 * defines the shared user item, money history, profile and status records, and a CharacterData
 * store. Each request class extends ApiRequestData, returns a fixed relative path string from Path
 * and returns true from IsRequireAuth. Each response class extends ApiResponseData. Its object
 * getters turn entries whose ThisIsNotNull is false into null, and its array getters do the same
 * to the stored array in place. CharacterData keeps keyed dictionaries that its Update overloads
 * insert into or overwrite and that its Remove methods prune.
 */
namespace Product.DM.Private
{
	using System;
	using System.Collections.Generic;
	
	#region DUEL_MASTERS_PRIVATE

	/// <summary>
	/// Response for strengthening a yokai card with an item. Unity's serializer includes private
	/// fields marked SerializeField, so these field names are the serialized keys: renaming a field
	/// changes the payload it reads and writes. The constructor stores each argument as given. The
	/// mission statistics array is kept by reference, not copied.
	/// </summary>
	[Serializable]
	public class StrengthenYokaiByItemResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private StrengthenResultSuccessType success_type;
		[UnityEngine.SerializeField]
		private int consumed_coin;
		[UnityEngine.SerializeField]
		private YokaiCard updated_yokai;
		[UnityEngine.SerializeField]
		private int updated_coin;
		[UnityEngine.SerializeField]
		private UserItem updated_item;
		[UnityEngine.SerializeField]
		private MissionStatistic[] updated_mission_statistics;
		
		public StrengthenYokaiByItemResponse(StrengthenResultSuccessType success_type, int consumed_coin, YokaiCard updated_yokai, int updated_coin, UserItem updated_item, MissionStatistic[] updated_mission_statistics)
		{
			n = true;
			this.success_type = success_type;
			this.consumed_coin = consumed_coin;
			this.updated_yokai = updated_yokai;
			this.updated_coin = updated_coin;
			this.updated_item = updated_item;
			this.updated_mission_statistics = updated_mission_statistics;
		}
		
		public StrengthenResultSuccessType SuccessType
		{
			get { return this.success_type; }
			set { this.success_type = value; }
		}
		
		public int ConsumedCoin
		{
			get { return this.consumed_coin; }
			set { this.consumed_coin = value; }
		}
		
		public YokaiCard UpdatedYokai
		{
			// Returns the stored card only when its ThisIsNotNull is true and null otherwise, so
			// callers should test the result for null. The check reads a member of the field
			// itself, so the field must be set before this getter runs. The setter stores any
			// value unchecked.
			get { return this.updated_yokai.ThisIsNotNull ? this.updated_yokai : null; }
			set { this.updated_yokai = value; }
		}
		
		public int UpdatedCoin
		{
			get { return this.updated_coin; }
			set { this.updated_coin = value; }
		}
		
		public UserItem UpdatedItem
		{
			// Same rule as UpdatedYokai: an item whose ThisIsNotNull is false is reported as null.
			get { return this.updated_item.ThisIsNotNull ? this.updated_item : null; }
			set { this.updated_item = value; }
		}
		
		public MissionStatistic[] UpdatedMissionStatistics
		{
			get
			{
				// Walks the stored array and overwrites each element that is null or whose
				// ThisIsNotNull is false with null, then returns that same array. For example, [a,
				// b, c] with b.ThisIsNotNull false comes back as [a, null, c], and every later
				// read sees the same result. The constructor keeps the caller's array reference,
				// so the caller's own array is changed too. An empty array is returned as is. The
				// loop reads Length, so the field is expected to hold an array.
				for (int i = 0; i < updated_mission_statistics.Length; i++)
				{
					if (null == updated_mission_statistics[i] || !updated_mission_statistics[i].ThisIsNotNull)
					{
						updated_mission_statistics[i] = null;
					}
				}
				return updated_mission_statistics;				
			}
			set { this.updated_mission_statistics = value; }
		}
	}
	
	
	/// <summary>
	/// Request to strengthen a yokai card's quest skill. It carries the base card id as a long,
	/// quest skill and item master ids, and an item amount. No value is range-checked here, so a
	/// zero or negative amount is sent as given.
	/// </summary>
	[Serializable]
	public class StrengthenYokaiSkillRequest : ApiRequestData
	{
		[UnityEngine.SerializeField]
		private long base_card_id;
		[UnityEngine.SerializeField]
		private int quest_skill_m_id;
		[UnityEngine.SerializeField]
		private int item_m_id;
		[UnityEngine.SerializeField]
		private int item_amount;
		
		public StrengthenYokaiSkillRequest(long base_card_id, int quest_skill_m_id, int item_m_id, int item_amount)
		{
			n = true;
			this.base_card_id = base_card_id;
			this.quest_skill_m_id = quest_skill_m_id;
			this.item_m_id = item_m_id;
			this.item_amount = item_amount;
		}
		
		#region ApiRequestData
		
		/// <summary>
		/// Fixed relative path for this call. IsRequireAuth returns true for every request in this
		/// file.
		/// </summary>
		public override string Path
		{
			get { return "unit/strengthen_yokai_skill"; }
		}
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
		#endregion
		
		public long BaseCardId
		{
			get { return this.base_card_id; }
			set { this.base_card_id = value; }
		}
		
		public int QuestSkillMId
		{
			get { return this.quest_skill_m_id; }
			set { this.quest_skill_m_id = value; }
		}
		
		public int ItemMId
		{
			get { return this.item_m_id; }
			set { this.item_m_id = value; }
		}
		
		public int ItemAmount
		{
			get { return this.item_amount; }
			set { this.item_amount = value; }
		}
	}
	
	/// <summary>
	/// Response to the skill strengthen call. It has the same fields and getter rules as
	/// StrengthenYokaiByItemResponse but no success type.
	/// </summary>
	[Serializable]
	public class StrengthenYokaiSkillResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private int consumed_coin;
		[UnityEngine.SerializeField]
		private YokaiCard updated_yokai;
		[UnityEngine.SerializeField]
		private int updated_coin;
		[UnityEngine.SerializeField]
		private UserItem updated_item;
		[UnityEngine.SerializeField]
		private MissionStatistic[] updated_mission_statistics;
		
		public StrengthenYokaiSkillResponse(int consumed_coin, YokaiCard updated_yokai, int updated_coin, UserItem updated_item, MissionStatistic[] updated_mission_statistics)
		{
			n = true;
			this.consumed_coin = consumed_coin;
			this.updated_yokai = updated_yokai;
			this.updated_coin = updated_coin;
			this.updated_item = updated_item;
			this.updated_mission_statistics = updated_mission_statistics;
		}
		
		public int ConsumedCoin
		{
			get { return this.consumed_coin; }
			set { this.consumed_coin = value; }
		}
		
		public YokaiCard UpdatedYokai
		{
			// Placeholder cards, those with ThisIsNotNull false, come back as null.
			get { return this.updated_yokai.ThisIsNotNull ? this.updated_yokai : null; }
			set { this.updated_yokai = value; }
		}
		
		public int UpdatedCoin
		{
			get { return this.updated_coin; }
			set { this.updated_coin = value; }
		}
		
		public UserItem UpdatedItem
		{
			get { return this.updated_item.ThisIsNotNull ? this.updated_item : null; }
			set { this.updated_item = value; }
		}
		
		public MissionStatistic[] UpdatedMissionStatistics
		{
			get
			{
				// In-place filter: null or placeholder entries become null in the stored array
				// itself, and that array is returned.
				for (int i = 0; i < updated_mission_statistics.Length; i++)
				{
					if (null == updated_mission_statistics[i] || !updated_mission_statistics[i].ThisIsNotNull)
					{
						updated_mission_statistics[i] = null;
					}
				}
				return updated_mission_statistics;				
			}
			set { this.updated_mission_statistics = value; }
		}
	}
	
	
	/// <summary>
	/// Request to limit-break a base card by feeding other cards, identified by long ids. The feed
	/// id array is stored by reference, so changes to it after construction show up in the request.
	/// Nothing here rejects an empty array or duplicate ids.
	/// </summary>
	[Serializable]
	public class LimitBreakYokaiRequest : ApiRequestData
	{
		[UnityEngine.SerializeField]
		private long base_card_id;
		[UnityEngine.SerializeField]
		private long[] feed_ids;
		
		public LimitBreakYokaiRequest(long base_card_id, long[] feed_ids)
		{
			n = true;
			this.base_card_id = base_card_id;
			// Keeps the caller's array instance; no copy is made.
			this.feed_ids = feed_ids;
		}
		
		#region ApiRequestData
		
		public override string Path
		{
			get { return "unit/limit_break_yokai"; }
		}
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
		#endregion
		
		public long BaseCardId
		{
			get { return this.base_card_id; }
			set { this.base_card_id = value; }
		}
		
		public long[] FeedIds
		{
			get { return this.feed_ids; }
			set { this.feed_ids = value; }
		}
	}
	
	/// <summary>
	/// Limit-break response. Unlike the strengthen responses, it has no item field, only coin
	/// values, the updated card and mission statistics.
	/// </summary>
	[Serializable]
	public class LimitBreakYokaiResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private int consumed_coin;
		[UnityEngine.SerializeField]
		private YokaiCard updated_yokai;
		[UnityEngine.SerializeField]
		private int updated_coin;
		[UnityEngine.SerializeField]
		private MissionStatistic[] updated_mission_statistics;
		
		public LimitBreakYokaiResponse(int consumed_coin, YokaiCard updated_yokai, int updated_coin, MissionStatistic[] updated_mission_statistics)
		{
			n = true;
			this.consumed_coin = consumed_coin;
			this.updated_yokai = updated_yokai;
			this.updated_coin = updated_coin;
			this.updated_mission_statistics = updated_mission_statistics;
		}
		
		public int ConsumedCoin
		{
			get { return this.consumed_coin; }
			set { this.consumed_coin = value; }
		}
		
		public YokaiCard UpdatedYokai
		{
			// Returns null in place of a placeholder card.
			get { return this.updated_yokai.ThisIsNotNull ? this.updated_yokai : null; }
			set { this.updated_yokai = value; }
		}
		
		public int UpdatedCoin
		{
			get { return this.updated_coin; }
			set { this.updated_coin = value; }
		}
		
		public MissionStatistic[] UpdatedMissionStatistics
		{
			get
			{
				// Same in-place nulling of null or placeholder entries as the other
				// UpdatedMissionStatistics getters.
				for (int i = 0; i < updated_mission_statistics.Length; i++)
				{
					if (null == updated_mission_statistics[i] || !updated_mission_statistics[i].ThisIsNotNull)
					{
						updated_mission_statistics[i] = null;
					}
				}
				return updated_mission_statistics;				
			}
			set { this.updated_mission_statistics = value; }
		}
	}
	
	
	/// <summary>
	/// Request to evolve one card. The base card id is its only payload.
	/// </summary>
	[Serializable]
	public class EvolveYokaiRequest : ApiRequestData
	{
		[UnityEngine.SerializeField]
		private long base_card_id;
		
		public EvolveYokaiRequest(long base_card_id)
		{
			n = true;
			this.base_card_id = base_card_id;
		}
		
		#region ApiRequestData
		
		public override string Path
		{
			get { return "unit/evolve_yokai"; }
		}
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
		#endregion
		
		public long BaseCardId
		{
			get { return this.base_card_id; }
			set { this.base_card_id = value; }
		}
	}
	
	/// <summary>
	/// Evolve response. It carries an array of updated items rather than a single item, plus an
	/// updated album entry. Object fields map placeholders to null, and both arrays are filtered in
	/// place when read.
	/// </summary>
	[Serializable]
	public class EvolveYokaiResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private int consumed_coin;
		[UnityEngine.SerializeField]
		private YokaiCard updated_yokai;
		[UnityEngine.SerializeField]
		private int updated_coin;
		[UnityEngine.SerializeField]
		private UserItem[] updated_items;
		[UnityEngine.SerializeField]
		private YokaiCardAlbum updated_yokai_album;
		[UnityEngine.SerializeField]
		private MissionStatistic[] updated_mission_statistics;
		
		public EvolveYokaiResponse(int consumed_coin, YokaiCard updated_yokai, int updated_coin, UserItem[] updated_items, YokaiCardAlbum updated_yokai_album, MissionStatistic[] updated_mission_statistics)
		{
			n = true;
			this.consumed_coin = consumed_coin;
			this.updated_yokai = updated_yokai;
			this.updated_coin = updated_coin;
			this.updated_items = updated_items;
			this.updated_yokai_album = updated_yokai_album;
			this.updated_mission_statistics = updated_mission_statistics;
		}
		
		public int ConsumedCoin
		{
			get { return this.consumed_coin; }
			set { this.consumed_coin = value; }
		}
		
		public YokaiCard UpdatedYokai
		{
			get { return this.updated_yokai.ThisIsNotNull ? this.updated_yokai : null; }
			set { this.updated_yokai = value; }
		}
		
		public int UpdatedCoin
		{
			get { return this.updated_coin; }
			set { this.updated_coin = value; }
		}
		
		public UserItem[] UpdatedItems
		{
			get
			{
				// Items that are null or whose ThisIsNotNull is false are set to null inside the
				// stored array before it is returned. Calling the getter twice therefore gives the
				// same array and the same contents.
				for (int i = 0; i < updated_items.Length; i++)
				{
					if (null == updated_items[i] || !updated_items[i].ThisIsNotNull)
					{
						updated_items[i] = null;
					}
				}
				return updated_items;				
			}
			set { this.updated_items = value; }
		}
		
		public YokaiCardAlbum UpdatedYokaiAlbum
		{
			// Album entry returned only when its ThisIsNotNull is true, and null otherwise.
			get { return this.updated_yokai_album.ThisIsNotNull ? this.updated_yokai_album : null; }
			set { this.updated_yokai_album = value; }
		}
		
		public MissionStatistic[] UpdatedMissionStatistics
		{
			get
			{
				// Mission statistics get the same in-place treatment as UpdatedItems above.
				for (int i = 0; i < updated_mission_statistics.Length; i++)
				{
					if (null == updated_mission_statistics[i] || !updated_mission_statistics[i].ThisIsNotNull)
					{
						updated_mission_statistics[i] = null;
					}
				}
				return updated_mission_statistics;				
			}
			set { this.updated_mission_statistics = value; }
		}
	}
	
	
	/// <summary>
	/// Request that sends a whole UserProfile object, so every profile field goes out together,
	/// including the nullable ones held as Int wrappers.
	/// </summary>
	[Serializable]
	public class UserUpdateProfileRequest : ApiRequestData
	{
		[UnityEngine.SerializeField]
		private UserProfile profile;
		
		public UserUpdateProfileRequest(UserProfile profile)
		{
			n = true;
			this.profile = profile;
		}
		
		#region ApiRequestData
		
		public override string Path
		{
			get { return "user/update_profile"; }
		}
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
		#endregion
		
		public UserProfile Profile
		{
			// Reports a placeholder profile as null. The setter stores the reference unchecked.
			get { return this.profile.ThisIsNotNull ? this.profile : null; }
			set { this.profile = value; }
		}
	}
	
	/// <summary>
	/// Response holding only updated mission statistics.
	/// </summary>
	[Serializable]
	public class UserUpdateProfileResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private MissionStatistic[] updated_mission_statistics;
		
		public UserUpdateProfileResponse(MissionStatistic[] updated_mission_statistics)
		{
			n = true;
			this.updated_mission_statistics = updated_mission_statistics;
		}
		
		public MissionStatistic[] UpdatedMissionStatistics
		{
			get
			{
				// Nulls null or placeholder entries in the stored array, then returns it.
				for (int i = 0; i < updated_mission_statistics.Length; i++)
				{
					if (null == updated_mission_statistics[i] || !updated_mission_statistics[i].ThisIsNotNull)
					{
						updated_mission_statistics[i] = null;
					}
				}
				return updated_mission_statistics;				
			}
			set { this.updated_mission_statistics = value; }
		}
	}
	
	
	/// <summary>
	/// Request to change the profile icon. It sends the same character type and card master id pair
	/// that UserProfile also holds.
	/// </summary>
	[Serializable]
	public class UserUpdateIconRequest : ApiRequestData
	{
		[UnityEngine.SerializeField]
		private CharacterType profile_character_type;
		[UnityEngine.SerializeField]
		private int profile_card_m_id;
		
		public UserUpdateIconRequest(CharacterType profile_character_type, int profile_card_m_id)
		{
			n = true;
			this.profile_character_type = profile_character_type;
			this.profile_card_m_id = profile_card_m_id;
		}
		
		#region ApiRequestData
		
		public override string Path
		{
			get { return "user/update_icon"; }
		}
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
		#endregion
		
		public CharacterType ProfileCharacterType
		{
			get { return this.profile_character_type; }
			set { this.profile_character_type = value; }
		}
		
		public int ProfileCardMId
		{
			get { return this.profile_card_m_id; }
			set { this.profile_card_m_id = value; }
		}
	}
	
	/// <summary>
	/// Icon update response. Like the profile response, it holds only mission statistics.
	/// </summary>
	[Serializable]
	public class UserUpdateIconResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private MissionStatistic[] updated_mission_statistics;
		
		public UserUpdateIconResponse(MissionStatistic[] updated_mission_statistics)
		{
			n = true;
			this.updated_mission_statistics = updated_mission_statistics;
		}
		
		public MissionStatistic[] UpdatedMissionStatistics
		{
			get
			{
				// In-place filter of null or placeholder entries, identical to the other array
				// getters.
				for (int i = 0; i < updated_mission_statistics.Length; i++)
				{
					if (null == updated_mission_statistics[i] || !updated_mission_statistics[i].ThisIsNotNull)
					{
						updated_mission_statistics[i] = null;
					}
				}
				return updated_mission_statistics;				
			}
			set { this.updated_mission_statistics = value; }
		}
	}
	
	
	/// <summary>
	/// Request to restore stamina. It carries a RepairStaminaType, an amount and an item master id,
	/// and all three are serialized whatever the type, so unused ones still go out with their
	/// stored values.
	/// </summary>
	[Serializable]
	public class UserRepairStaminaRequest : ApiRequestData
	{
		[UnityEngine.SerializeField]
		private RepairStaminaType repair_stamina_type;
		[UnityEngine.SerializeField]
		private int consume_amount;
		[UnityEngine.SerializeField]
		private int item_m_id;
		
		public UserRepairStaminaRequest(RepairStaminaType repair_stamina_type, int consume_amount, int item_m_id)
		{
			n = true;
			this.repair_stamina_type = repair_stamina_type;
			this.consume_amount = consume_amount;
			this.item_m_id = item_m_id;
		}
		
		#region ApiRequestData
		
		public override string Path
		{
			get { return "user/repair_stamina"; }
		}
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
		#endregion
		
		public RepairStaminaType RepairStaminaType
		{
			get { return this.repair_stamina_type; }
			set { this.repair_stamina_type = value; }
		}
		
		public int ConsumeAmount
		{
			get { return this.consume_amount; }
			set { this.consume_amount = value; }
		}
		
		public int ItemMId
		{
			get { return this.item_m_id; }
			set { this.item_m_id = value; }
		}
	}
	
	/// <summary>
	/// Stamina response. It holds a status enum and an int stamina value next to the updated user
	/// status and item. The scalar fields are returned raw, while the two object getters map
	/// placeholders to null.
	/// </summary>
	[Serializable]
	public class UserRepairStaminaResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private RepairStaminaResultStatus status;
		[UnityEngine.SerializeField]
		private int before_stamina;
		[UnityEngine.SerializeField]
		private UserStatus updated_user_status;
		[UnityEngine.SerializeField]
		private UserItem updated_item;
		
		public UserRepairStaminaResponse(RepairStaminaResultStatus status, int before_stamina, UserStatus updated_user_status, UserItem updated_item)
		{
			n = true;
			this.status = status;
			this.before_stamina = before_stamina;
			this.updated_user_status = updated_user_status;
			this.updated_item = updated_item;
		}
		
		public RepairStaminaResultStatus Status
		{
			get { return this.status; }
			set { this.status = value; }
		}
		
		public int BeforeStamina
		{
			get { return this.before_stamina; }
			set { this.before_stamina = value; }
		}
		
		public UserStatus UpdatedUserStatus
		{
			// A UserStatus whose ThisIsNotNull is false is returned as null.
			get { return this.updated_user_status.ThisIsNotNull ? this.updated_user_status : null; }
			set { this.updated_user_status = value; }
		}
		
		public UserItem UpdatedItem
		{
			get { return this.updated_item.ThisIsNotNull ? this.updated_item : null; }
			set { this.updated_item = value; }
		}
	}
	
	
	/// <summary>
	/// Request to expand a card limit. Its only payload is one bool field.
	/// </summary>
	[Serializable]
	public class UserCardLimitExpandRequest : ApiRequestData
	{
		[UnityEngine.SerializeField]
		private bool is_student;
		
		public UserCardLimitExpandRequest(bool is_student)
		{
			n = true;
			this.is_student = is_student;
		}
		
		#region ApiRequestData
		
		public override string Path
		{
			get { return "user/card_limit_expand"; }
		}
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
		#endregion
		
		public bool IsStudent
		{
			get { return this.is_student; }
			set { this.is_student = value; }
		}
	}
	
	/// <summary>
	/// Card limit response. It holds a status enum, an int limit value and an updated UserStatus
	/// that is reported as null when it is a placeholder.
	/// </summary>
	[Serializable]
	public class UserCardLimitExpandResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private CardLimitExpandResultStatus status;
		[UnityEngine.SerializeField]
		private int before_card_limit;
		[UnityEngine.SerializeField]
		private UserStatus updated_user_status;
		
		public UserCardLimitExpandResponse(CardLimitExpandResultStatus status, int before_card_limit, UserStatus updated_user_status)
		{
			n = true;
			this.status = status;
			this.before_card_limit = before_card_limit;
			this.updated_user_status = updated_user_status;
		}
		
		public CardLimitExpandResultStatus Status
		{
			get { return this.status; }
			set { this.status = value; }
		}
		
		public int BeforeCardLimit
		{
			get { return this.before_card_limit; }
			set { this.before_card_limit = value; }
		}
		
		public UserStatus UpdatedUserStatus
		{
			get { return this.updated_user_status.ThisIsNotNull ? this.updated_user_status : null; }
			set { this.updated_user_status = value; }
		}
	}
	
	
	/// <summary>
	/// Request with no payload fields: only its path and IsRequireAuth are defined.
	/// </summary>
	[Serializable]
	public class UserReadTagRequest : ApiRequestData
	{
		public UserReadTagRequest()
		{
			n = true;
		}
		
		#region ApiRequestData
		
		public override string Path
		{
			get { return "user/read_tag"; }
		}
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		
		#endregion
	}
	
	/// <summary>
	/// Response holding a single long value. Its unit is not set by this code.
	/// </summary>
	[Serializable]
	public class UserReadTagResponse : ApiResponseData
	{
		[UnityEngine.SerializeField]
		private long last_read_at;
		
		public UserReadTagResponse(long last_read_at)
		{
			n = true;
			this.last_read_at = last_read_at;
		}
		
		public long LastReadAt
		{
			get { return this.last_read_at; }
			set { this.last_read_at = value; }
		}
	}
	
	
	/// <summary>
	/// Item record used by the UpdatedItem and UpdatedItems fields of the responses above. It holds
	/// an item master id, an int amount and a long created_at. The code here sets no range on
	/// amount.
	/// </summary>
	[Serializable]
	public class UserItem : ApiParamBase
	{
		[UnityEngine.SerializeField]
		private int item_m_id;
		[UnityEngine.SerializeField]
		private int amount;
		[UnityEngine.SerializeField]
		private long created_at;
		
		public UserItem(int item_m_id, int amount, long created_at)
		{
			n = true;
			this.item_m_id = item_m_id;
			this.amount = amount;
			this.created_at = created_at;
		}
		
		public int ItemMId
		{
			get { return this.item_m_id; }
			set { this.item_m_id = value; }
		}
		
		public int Amount
		{
			get { return this.amount; }
			set { this.amount = value; }
		}
		
		public long CreatedAt
		{
			get { return this.created_at; }
			set { this.created_at = value; }
		}
	}

	/// <summary>
	/// Money history entry. Three separate int balances are kept side by side with a reason enum
	/// and two long reason ids. Nothing here sums the balances, so a total must add all three
	/// fields.
	/// </summary>
	[Serializable]
	public class UserMoneyHistory : ApiParamBase
	{
		[UnityEngine.SerializeField]
		private int free_money;
		[UnityEngine.SerializeField]
		private int apple_money;
		[UnityEngine.SerializeField]
		private int google_money;
		[UnityEngine.SerializeField]
		private MoneyHistoryReason money_history_reason;
		[UnityEngine.SerializeField]
		private long money_history_reason_id;
		[UnityEngine.SerializeField]
		private long money_history_reason_sub_id;
		[UnityEngine.SerializeField]
		private long created_at;
		
		public UserMoneyHistory(int free_money, int apple_money, int google_money, MoneyHistoryReason money_history_reason, long money_history_reason_id, long money_history_reason_sub_id, long created_at)
		{
			n = true;
			this.free_money = free_money;
			this.apple_money = apple_money;
			this.google_money = google_money;
			this.money_history_reason = money_history_reason;
			this.money_history_reason_id = money_history_reason_id;
			this.money_history_reason_sub_id = money_history_reason_sub_id;
			this.created_at = created_at;
		}
		
		public int FreeMoney
		{
			get { return this.free_money; }
			set { this.free_money = value; }
		}
		
		public int AppleMoney
		{
			get { return this.apple_money; }
			set { this.apple_money = value; }
		}
		
		public int GoogleMoney
		{
			get { return this.google_money; }
			set { this.google_money = value; }
		}
		
		public MoneyHistoryReason MoneyHistoryReason
		{
			get { return this.money_history_reason; }
			set { this.money_history_reason = value; }
		}
		
		public long MoneyHistoryReasonId
		{
			get { return this.money_history_reason_id; }
			set { this.money_history_reason_id = value; }
		}
		
		public long MoneyHistoryReasonSubId
		{
			get { return this.money_history_reason_sub_id; }
			set { this.money_history_reason_sub_id = value; }
		}
		
		public long CreatedAt
		{
			get { return this.created_at; }
			set { this.created_at = value; }
		}
	}
	
	
	/// <summary>
	/// Profile record. Its three optional ids arrive as int? but are held in Int wrapper fields, so
	/// the serialized fields are Int objects rather than nullable ints. Constructor and setters
	/// wrap values, and getters unwrap them.
	/// </summary>
	[Serializable]
	public class UserProfile : ApiParamBase
	{
		[UnityEngine.SerializeField]
		private string name;
		[UnityEngine.SerializeField]
		private string name_after_at;
		[UnityEngine.SerializeField]
		private string message;
		[UnityEngine.SerializeField]
		private Int tag_item_m_id;
		[UnityEngine.SerializeField]
		private string story_first_name;
		[UnityEngine.SerializeField]
		private string story_last_name;
		[UnityEngine.SerializeField]
		private int favorite_character_m_id;
		[UnityEngine.SerializeField]
		private Int home_character_m_id1;
		[UnityEngine.SerializeField]
		private Int home_character_m_id2;
		[UnityEngine.SerializeField]
		private BackgroundType background_type;
		[UnityEngine.SerializeField]
		private int background_m_id;
		[UnityEngine.SerializeField]
		private CharacterType profile_character_type;
		[UnityEngine.SerializeField]
		private int profile_card_m_id;
		
		public UserProfile(string name, string name_after_at, string message, int? tag_item_m_id, string story_first_name, string story_last_name, int favorite_character_m_id, int? home_character_m_id1, int? home_character_m_id2, BackgroundType background_type, int background_m_id, CharacterType profile_character_type, int profile_card_m_id)
		{
			n = true;
			this.name = name;
			this.name_after_at = name_after_at;
			this.message = message;
			// Each nullable argument, null included, is wrapped in a new Int, so the wrapper field
			// itself is not left null by the constructor.
			this.tag_item_m_id = new Int(tag_item_m_id);
			this.story_first_name = story_first_name;
			this.story_last_name = story_last_name;
			this.favorite_character_m_id = favorite_character_m_id;
			this.home_character_m_id1 = new Int(home_character_m_id1);
			this.home_character_m_id2 = new Int(home_character_m_id2);
			this.background_type = background_type;
			this.background_m_id = background_m_id;
			this.profile_character_type = profile_character_type;
			this.profile_card_m_id = profile_card_m_id;
		}
		
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}
		
		public string NameAfterAt
		{
			get { return this.name_after_at; }
			set { this.name_after_at = value; }
		}
		
		public string Message
		{
			get { return this.message; }
			set { this.message = value; }
		}
		
		public int? TagItemMId
		{
			// Yields null when the wrapper is missing or its ThisIsNotNull is false, and otherwise
			// its Value. The setter always builds a new Int, even for null, so assigning null
			// leaves a wrapper whose state decides what this getter returns.
			get { return null == this.tag_item_m_id || !this.tag_item_m_id.ThisIsNotNull ? (int?)null : this.tag_item_m_id.Value; }
			set { this.tag_item_m_id = new Int(value); }
		}
		
		public string StoryFirstName
		{
			get { return this.story_first_name; }
			set { this.story_first_name = value; }
		}
		
		public string StoryLastName
		{
			get { return this.story_last_name; }
			set { this.story_last_name = value; }
		}
		
		public int FavoriteCharacterMId
		{
			get { return this.favorite_character_m_id; }
			set { this.favorite_character_m_id = value; }
		}
		
		public int? HomeCharacterMId1
		{
			// Same unwrapping rule as TagItemMId.
			get { return null == this.home_character_m_id1 || !this.home_character_m_id1.ThisIsNotNull ? (int?)null : this.home_character_m_id1.Value; }
			set { this.home_character_m_id1 = new Int(value); }
		}
		
		public int? HomeCharacterMId2
		{
			// Same unwrapping rule as TagItemMId.
			get { return null == this.home_character_m_id2 || !this.home_character_m_id2.ThisIsNotNull ? (int?)null : this.home_character_m_id2.Value; }
			set { this.home_character_m_id2 = new Int(value); }
		}
		
		public BackgroundType BackgroundType
		{
			get { return this.background_type; }
			set { this.background_type = value; }
		}
		
		public int BackgroundMId
		{
			get { return this.background_m_id; }
			set { this.background_m_id = value; }
		}
		
		public CharacterType ProfileCharacterType
		{
			get { return this.profile_character_type; }
			set { this.profile_character_type = value; }
		}
		
		public int ProfileCardMId
		{
			get { return this.profile_card_m_id; }
			set { this.profile_card_m_id = value; }
		}
	}

	/// <summary>
	/// Flat user snapshot returned whole in the stamina and card-limit responses. It holds level
	/// and experience, stamina with a long timestamp, the same three money fields as
	/// UserMoneyHistory, a coin count, and two separate card limit counts. No field is derived from
	/// another here.
	/// </summary>
	[Serializable]
	public class UserStatus : ApiParamBase
	{
		[UnityEngine.SerializeField]
		private int level;
		[UnityEngine.SerializeField]
		private int level_exp;
		[UnityEngine.SerializeField]
		private int stamina;
		[UnityEngine.SerializeField]
		private long stamina_updated_at;
		[UnityEngine.SerializeField]
		private int free_money;
		[UnityEngine.SerializeField]
		private int apple_money;
		[UnityEngine.SerializeField]
		private int google_money;
		[UnityEngine.SerializeField]
		private int coin;
		[UnityEngine.SerializeField]
		private int student_card_limit_by_count;
		[UnityEngine.SerializeField]
		private int yokai_card_limit_by_count;
		[UnityEngine.SerializeField]
		private long created_at;
		
		public UserStatus(int level, int level_exp, int stamina, long stamina_updated_at, int free_money, int apple_money, int google_money, int coin, int student_card_limit_by_count, int yokai_card_limit_by_count, long created_at)
		{
			n = true;
			this.level = level;
			this.level_exp = level_exp;
			this.stamina = stamina;
			this.stamina_updated_at = stamina_updated_at;
			this.free_money = free_money;
			this.apple_money = apple_money;
			this.google_money = google_money;
			this.coin = coin;
			this.student_card_limit_by_count = student_card_limit_by_count;
			this.yokai_card_limit_by_count = yokai_card_limit_by_count;
			this.created_at = created_at;
		}
		
		public int Level
		{
			get { return this.level; }
			set { this.level = value; }
		}
		
		public int LevelExp
		{
			get { return this.level_exp; }
			set { this.level_exp = value; }
		}
		
		public int Stamina
		{
			get { return this.stamina; }
			set { this.stamina = value; }
		}
		
		public long StaminaUpdatedAt
		{
			get { return this.stamina_updated_at; }
			set { this.stamina_updated_at = value; }
		}
		
		public int FreeMoney
		{
			get { return this.free_money; }
			set { this.free_money = value; }
		}
		
		public int AppleMoney
		{
			get { return this.apple_money; }
			set { this.apple_money = value; }
		}
		
		public int GoogleMoney
		{
			get { return this.google_money; }
			set { this.google_money = value; }
		}
		
		public int Coin
		{
			get { return this.coin; }
			set { this.coin = value; }
		}
		
		public int StudentCardLimitByCount
		{
			get { return this.student_card_limit_by_count; }
			set { this.student_card_limit_by_count = value; }
		}
		
		public int YokaiCardLimitByCount
		{
			get { return this.yokai_card_limit_by_count; }
			set { this.yokai_card_limit_by_count = value; }
		}
		
		public long CreatedAt
		{
			get { return this.created_at; }
			set { this.created_at = value; }
		}
	}
	#endregion
	
	
	#region DM
	
	/// <summary>
	/// Store for character, card, album and care data. It is not marked Serializable and has no
	/// base class. The constructor creates all six dictionaries, and their setters are private, so
	/// they are never replaced: a dictionary reference taken from a property stays the live one.
	/// </summary>
	public class CharacterData
	{
		public CharacterData()
		{
			this.Characters = new Dictionary<int, Character>();
			this.Students = new Dictionary<long, StudentCard>();
			this.StudentCardAlbums = new Dictionary<int, StudentCardAlbum>();
			this.Yokais = new Dictionary<long, YokaiCard>();
			this.YokaiCardAlbums = new Dictionary<int, YokaiCardAlbum>();
			this.CareInfos = new Dictionary<int, CharacterCareInfo>();
		}

		/// <summary>
		/// Characters and CareInfos are keyed by CharacterMId, StudentCardAlbums by StudentCardMId
		/// and YokaiCardAlbums by YokaiCardMId, all ints. Students and Yokais are keyed by their
		/// long Id.
		/// </summary>
		public Dictionary<int, Character> Characters{ get; private set; }
		public Dictionary<long, StudentCard> Students{ get; private set; }
		public Dictionary<int, StudentCardAlbum> StudentCardAlbums{ get; private set; }
		public Dictionary<long, YokaiCard> Yokais{ get; private set; }
		public Dictionary<int, YokaiCardAlbum> YokaiCardAlbums{ get; private set; }
		public Dictionary<int, CharacterCareInfo> CareInfos{get; private set;}
		
		public void Update(Character[] characters)
		{
			// Applies the single-character Update to each element in order, so duplicates resolve
			// to the last one. For example, two characters with CharacterMId 5 leave only the
			// second stored.
			characters.ForEach(c => this.Update(c));
		}
		
		public void Update(Character character)
		{
			// Inserts or overwrites: an existing key is replaced through the indexer, and a new
			// key is added. Because the key is checked first, Add never meets a duplicate key.
			if (this.Characters.ContainsKey(character.CharacterMId))
			{
				this.Characters[character.CharacterMId] = character;
			} else
			{
				this.Characters.Add(character.CharacterMId, character);
			}
		}
		
		public void Update(StudentCard[] students)
		{
			// Each student card is inserted or overwritten by its Id, with later duplicates
			// winning.
			students.ForEach(c => this.Update(c));
		}
		
		public void Update(StudentCard student)
		{
			// Overwrites by the long Id, so a newer copy of the same card replaces the stored
			// object rather than merging fields.
			if (this.Students.ContainsKey(student.Id))
			{
				this.Students[student.Id] = student;
			} else
			{
				this.Students.Add(student.Id, student);
			}
		}
		
		public void Update(StudentCardAlbum[] studentCardAlbums)
		{
			// Each album entry is inserted or overwritten by its StudentCardMId.
			studentCardAlbums.ForEach(c => this.Update(c));
		}
		
		public void Update(StudentCardAlbum studentCardAlbum)
		{
			if (this.StudentCardAlbums.ContainsKey(studentCardAlbum.StudentCardMId))
			{
				this.StudentCardAlbums[studentCardAlbum.StudentCardMId] = studentCardAlbum;
			} else
			{
				this.StudentCardAlbums.Add(studentCardAlbum.StudentCardMId, studentCardAlbum);
			}
		}
		
		public void Update(YokaiCard[] yokais)
		{
			// Each yokai card is inserted or overwritten by its Id. The UpdatedYokai from the
			// responses above is a single card of this type.
			yokais.ForEach(c => this.Update(c));
		}
		
		public void Update(YokaiCard yokai)
		{
			// Same insert-or-overwrite rule, keyed by the yokai card's long Id.
			if (this.Yokais.ContainsKey(yokai.Id))
			{
				this.Yokais[yokai.Id] = yokai;
			} else
			{
				this.Yokais.Add(yokai.Id, yokai);
			}
		}
		
		public void Update(YokaiCardAlbum[] yokaiCardAlbums)
		{
			yokaiCardAlbums.ForEach(c => this.Update(c));
		}
		
		public void Update(YokaiCardAlbum yokaiCardAlbum)
		{
			// Inserts or overwrites by YokaiCardMId. The album is keyed by master id, not by a
			// card instance Id.
			if (this.YokaiCardAlbums.ContainsKey(yokaiCardAlbum.YokaiCardMId))
			{
				this.YokaiCardAlbums[yokaiCardAlbum.YokaiCardMId] = yokaiCardAlbum;
			} else
			{
				this.YokaiCardAlbums.Add(yokaiCardAlbum.YokaiCardMId, yokaiCardAlbum);
			}
		}
		
		/// <summary>
		/// Removes each listed id. Dictionary.Remove returns false for an absent key instead of
		/// throwing, so unknown or repeated ids are harmless. StudentCardAlbums is left untouched.
		/// </summary>
		public void RemoveStudents(long[] studentIds)
		{
			for (int i = 0; i < studentIds.Length; i++)
			{
				this.Students.Remove(studentIds[i]);
			}
		}
		
		/// <summary>
		/// Removes each listed yokai id the same way, and missing ids are skipped silently.
		/// YokaiCardAlbums keeps its entries.
		/// </summary>
		public void RemoveYokais(long[] yokaiIds)
		{
			for (int i = 0; i < yokaiIds.Length; i++)
			{
				this.Yokais.Remove(yokaiIds[i]);
			}
		}
		
		public void Update(CharacterCareInfo[] info)
		{
			// Applies the single care-info Update to each element, so later entries for the same
			// CharacterMId win.
			info.ForEach(i => this.Update(i));
		}
		
		public void Update(CharacterCareInfo info)
		{
			// Care info is keyed by CharacterMId, the same key as Characters, so the two can be
			// looked up together by one id.
			if (this.CareInfos.ContainsKey(info.CharacterMId))
			{
				this.CareInfos[info.CharacterMId] = info;
			} else
			{
				this.CareInfos.Add(info.CharacterMId, info);
			}
		}
	}
	
	#endregion
}

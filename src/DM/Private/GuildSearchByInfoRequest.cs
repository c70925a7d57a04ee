/*
 * Builds the search filters for the guild/search_by_info request path, with IsRequireAuth true:
 * two moods, an auto-approval flag, an optional favorite character id with a separate is_exist
 * flag, a sort type and an include_full_member flag. The optional id is the one field that is not
 * a plain value: the constructor and the setter wrap an int? in an Int object, and the getter
 * unwraps it.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildSearchByInfoRequest : ApiRequestData
	{
		[SerializeField]
		private GuildMoodType mood1;
		[SerializeField]
		private GuildMoodType mood2;
		[SerializeField]
		private bool is_auto_approval;
		/// <summary>
		/// Unity serialization does not handle Nullable&lt;int&gt;, so the optional value is held
		/// in this serializable Int object instead.
		/// </summary>
		[SerializeField]
		private Int favorite_character_m_id;
		/// <summary>
		/// Sent as its own bool next to the id; this class does not derive it from whether the id
		/// has a value.
		/// </summary>
		[SerializeField]
		private bool favorite_character_is_exist;
		[SerializeField]
		private GuildSearchSortType guild_search_sort_type;
		[SerializeField]
		private bool include_full_member;
		
		public GuildSearchByInfoRequest(
			GuildMoodType mood1,
			GuildMoodType mood2,
			bool is_auto_approval,
			int? favorite_character_m_id,
			bool favorite_character_is_exist,
			GuildSearchSortType guild_search_sort_type,
			bool include_full_member)
		{
			this.ThisIsNotNull = true;
			this.mood1 = mood1;
			this.mood2 = mood2;
			this.is_auto_approval = is_auto_approval;
			this.favorite_character_m_id = new Int(favorite_character_m_id);
			this.favorite_character_is_exist = favorite_character_is_exist;
			this.guild_search_sort_type = guild_search_sort_type;
			this.include_full_member = include_full_member;
		}
		
		
		public override string Path
		{
			get { return "guild/search_by_info"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		

		public GuildMoodType Mood1
		{
			get { return this.mood1; }
			set { this.mood1 = value; }
		}
		public GuildMoodType Mood2
		{
			get { return this.mood2; }
			set { this.mood2 = value; }
		}
		public bool IsAutoApproval
		{
			get { return this.is_auto_approval; }
			set { this.is_auto_approval = value; }
		}
		public int? FavoriteCharacterMId
		{
			// Returns null unless the wrapper exists and its ThisIsNotNull flag is set; otherwise
			// it casts the wrapper's Value to int?.
			get { return this.favorite_character_m_id != null && this.favorite_character_m_id.ThisIsNotNull ? (int?)this.favorite_character_m_id.Value : null; }
			// Builds a new Int from the value on every assignment, so assigning null still leaves
			// a wrapper object in the field.
			set { this.favorite_character_m_id = new Int(value); }
		}
		public bool FavoriteCharacterIsExist
		{
			get { return this.favorite_character_is_exist; }
			set { this.favorite_character_is_exist = value; }
		}
		public GuildSearchSortType GuildSearchSortType
		{
			get { return this.guild_search_sort_type; }
			set { this.guild_search_sort_type = value; }
		}
		public bool IncludeFullMember
		{
			get { return this.include_full_member; }
			set { this.include_full_member = value; }
		}
	}
}

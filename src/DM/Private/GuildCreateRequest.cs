/*
 * Collects the settings for the guild/create request path, with IsRequireAuth true: a name, two
 * GuildMoodType values, an auto-approval flag and an introduction. The constructor copies all five
 * into serialized fields and sets ThisIsNotNull.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GuildCreateRequest : ApiRequestData
	{
		/// <summary>
		/// Strings are stored as given, null or empty included, and no length limit is checked
		/// here.
		/// </summary>
		[SerializeField]
		private string name;
		/// <summary>
		/// Two separate mood slots; nothing here stops both from holding the same value.
		/// </summary>
		[SerializeField]
		private GuildMoodType mood1;
		[SerializeField]
		private GuildMoodType mood2;
		[SerializeField]
		private bool is_auto_approval;
		[SerializeField]
		private string introduction;
		
		public GuildCreateRequest(
			string name,
			GuildMoodType mood1,
			GuildMoodType mood2,
			bool is_auto_approval,
			string introduction)
		{
			this.ThisIsNotNull = true;
			this.name = name;
			this.mood1 = mood1;
			this.mood2 = mood2;
			this.is_auto_approval = is_auto_approval;
			this.introduction = introduction;
		}
		
		
		public override string Path
		{
			get { return "guild/create"; }
		}
		
		
		public override bool IsRequireAuth
		{
			get { return true; }
		}
		

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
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
		public string Introduction
		{
			get { return this.introduction; }
			set { this.introduction = value; }
		}
	}
}

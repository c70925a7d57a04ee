namespace Product.DM.Private
{
	/// <summary>
	/// 設定を変更
	/// </summary>
	[System.Serializable]
	public class GuildUpdateSettingRequest : ApiRequestData
	{
		/// <summary>
		/// ギルド名
		/// </summary>
		[UnityEngine.SerializeField]
		private string name;
		
		/// <summary>
		/// ギルドの雰囲気１
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildMoodType mood1;
		
		/// <summary>
		/// ギルドの雰囲気２
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildMoodType mood2;
		
		/// <summary>
		/// 自動承認 ON: true / OFF: false
		/// </summary>
		[UnityEngine.SerializeField]
		private bool auto_approval;
		
		/// <summary>
		/// 紹介文
		/// </summary>
		[UnityEngine.SerializeField]
		private string introduction;

		/// <summary>
		/// All settings are sent together, so fields left unchanged must still be filled from the
		/// current guild values.
		/// </summary>
		public GuildUpdateSettingRequest(string name, GuildMoodType mood1, GuildMoodType mood2, bool auto_approval, string introduction)
		{
			n = true;
			this.name = name;
			this.mood1 = mood1;
			this.mood2 = mood2;
			// The request field is named auto_approval, while the Guild model names the same
			// setting is_auto_approval.
			this.auto_approval = auto_approval;
			this.introduction = introduction;
		}

		/// <summary>
		/// Authentication is required for this endpoint.
		/// </summary>
		public override string Path => "guild/update_setting";

		public override bool IsRequireAuth => true;

		/// <summary>
		/// ギルド名
		/// </summary>
		public string Name
		{
			get => this.name;
			set => this.name = value;
		}

		/// <summary>
		/// ギルドの雰囲気１
		/// </summary>
		public GuildMoodType Mood1
		{
			get => this.mood1;
			set => this.mood1 = value;
		}

		/// <summary>
		/// ギルドの雰囲気２
		/// </summary>
		public GuildMoodType Mood2
		{
			get => this.mood2;
			set => this.mood2 = value;
		}

		/// <summary>
		/// 自動承認 ON: true / OFF: false
		/// </summary>
		public bool AutoApproval
		{
			get => this.auto_approval;
			set => this.auto_approval = value;
		}

		/// <summary>
		/// 紹介文
		/// </summary>
		public string Introduction
		{
			get => this.introduction;
			set => this.introduction = value;
		}
	}

}

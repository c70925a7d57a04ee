/*
 * Describes one guild: its settings, leader and sub-leader, board text, creation time and member
 * list. The scalar properties are plain field accessors. The two leader getters return null when
 * the stored GuildUser's ThisIsNotNull is false, and the Members getter nulls out such entries
 * inside the stored array before returning it. Guild is nested in the responses and error objects
 * of the guild endpoints.
 */
namespace Product.DM.Private
{
	[System.Serializable]
	public class Guild : ApiParamBase
	{
		[UnityEngine.SerializeField]
		private long id;
		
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
		
		[UnityEngine.SerializeField]
		private bool is_auto_approval;
		
		[UnityEngine.SerializeField]
		private string introduction;
		
		/// <summary>
		/// ギルドユーザーパラメータ
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildUser leader_user;
		
		/// <summary>
		/// ギルドユーザーパラメータ
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildUser sub_leader_user;
		
		[UnityEngine.SerializeField]
		private string bbs;
		
		/// <summary>
		/// ギルド作成日時
		/// </summary>
		[UnityEngine.SerializeField]
		private long created_at;
		
		/// <summary>
		/// メンバー一覧
		/// </summary>
		[UnityEngine.SerializeField]
		private GuildUser[] members;

		/// <summary>
		/// Stores the given references as they are. Members is kept as the caller's own array, so
		/// the Members getter later edits that same array.
		/// </summary>
		public Guild(long id, string name, GuildMoodType mood1, GuildMoodType mood2, bool is_auto_approval, string introduction, GuildUser leader_user, GuildUser sub_leader_user, string bbs, long created_at, GuildUser[] members)
		{
			n = true;
			this.id = id;
			this.name = name;
			this.mood1 = mood1;
			this.mood2 = mood2;
			this.is_auto_approval = is_auto_approval;
			this.introduction = introduction;
			this.leader_user = leader_user;
			this.sub_leader_user = sub_leader_user;
			this.bbs = bbs;
			this.created_at = created_at;
			this.members = members;
		}

		public long Id
		{
			get => this.id;
			set => this.id = value;
		}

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

		public bool IsAutoApproval
		{
			get => this.is_auto_approval;
			set => this.is_auto_approval = value;
		}

		public string Introduction
		{
			get => this.introduction;
			set => this.introduction = value;
		}

		/// <summary>
		/// ギルドユーザーパラメータ
		/// </summary>
		public GuildUser LeaderUser
		{
			// ThisIsNotNull is read straight off the field with no null-conditional, so the field
			// is expected to hold an object. The getter maps an object that fails the check to
			// null.
			get => this.leader_user.ThisIsNotNull ? leader_user : null;
			set => this.leader_user = value;
		}

		/// <summary>
		/// ギルドユーザーパラメータ
		/// </summary>
		public GuildUser SubLeaderUser
		{
			get => this.sub_leader_user.ThisIsNotNull ? sub_leader_user : null;
			set => this.sub_leader_user = value;
		}

		public string Bbs
		{
			get => this.bbs;
			set => this.bbs = value;
		}

		/// <summary>
		/// ギルド作成日時
		/// </summary>
		public long CreatedAt
		{
			get => this.created_at;
			set => this.created_at = value;
		}

		/// <summary>
		/// メンバー一覧
		/// </summary>
		public GuildUser[] Members
		{
			get
			{
				// Runs the same in-place pass as the other array getters. For members [a, b] where
				// b fails ThisIsNotNull, both the returned and the stored array become [a, null].
				for (int i = 0; i < members.Length; i++)
				{
					if (members[i] == null || !members[i].ThisIsNotNull)
					{
						members[i] = null;
					}
				}
				return members;
			}
			set => this.members = value;
		}
	}

}

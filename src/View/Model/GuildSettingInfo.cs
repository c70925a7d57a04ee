using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// ギルド設定情報.
	/// The editable settings of a guild. Editors work on a Clone, so the guild shown stays as it
	/// is until the edit is saved and a new guild info arrives.
	/// </summary>
	public class GuildSettingInfo
	{
		public GuildSettingInfo(string name, GuildMoodType moodType1, GuildMoodType moodType2, bool autoApproval, string introduction, string bbs)
		{
			Name = name;
			MoodType1 = moodType1;
			MoodType2 = moodType2;
			AutoApproval = autoApproval;
			Introduction = introduction;
			Bbs = bbs;
		}

		public GuildSettingInfo(GuildVO vo)
			: this(vo.Name, vo.Mood1, vo.Mood2, vo.AutoApproval, vo.Introduction, vo.Bbs)
		{
		}

		/// <summary>
		/// ギルド名.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// 雰囲気1.
		/// </summary>
		public GuildMoodType MoodType1 { get; set; }

		/// <summary>
		/// 雰囲気2.
		/// </summary>
		public GuildMoodType MoodType2 { get; set; }

		/// <summary>
		/// 自動承認するかどうか.
		/// </summary>
		public bool AutoApproval { get; set; }

		/// <summary>
		/// 紹介文.
		/// </summary>
		public string Introduction { get; set; }

		/// <summary>
		/// 掲示板. Edited through its own request, not with the other settings.
		/// </summary>
		public string Bbs { get; private set; }

		/// <summary>
		/// 複製する.
		/// </summary>
		public GuildSettingInfo Clone()
		{
			return new GuildSettingInfo(Name, MoodType1, MoodType2, AutoApproval, Introduction, Bbs);
		}
	}
}

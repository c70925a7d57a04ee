using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// ギルド作成情報.
	/// The create form's values, edited field by field until the guild is created.
	/// </summary>
	public class GuildCreateInfo
	{
		/// <summary>
		/// Starts empty: no name, no mood, no introduction, joining without approval.
		/// </summary>
		public GuildCreateInfo()
		{
			Name = string.Empty;
			MoodType1 = GuildMoodType.None;
			MoodType2 = GuildMoodType.None;
			AutoApproval = true;
			Introduction = string.Empty;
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
	}
}

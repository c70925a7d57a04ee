using System.Linq;
using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// ギルド条件検索情報.
	/// The conditional search's filters, kept while the screen is open so a search can be
	/// repeated with the same conditions.
	/// </summary>
	public class GuildSeachInfo
	{
		/// <summary>
		/// 好きなキャラクターの候補を渡して生成する. Starts with no filter set, newest first.
		/// </summary>
		public GuildSeachInfo(CharacterInfo[] characters)
		{
			Characters = characters;
			MoodType1 = GuildMoodType.None;
			MoodType2 = GuildMoodType.None;
			AutoApproval = true;
			FavoriteCharacterMId = null;
			IsExistCharacter = false;
			SortType = GuildSearchSortType.Newly;
			IsIncludeFullMember = false;
		}

		/// <summary>
		/// 好きなキャラクターの候補.
		/// </summary>
		public CharacterInfo[] Characters { get; private set; }

		/// <summary>
		/// 雰囲気1.
		/// </summary>
		public GuildMoodType MoodType1 { get; set; }

		/// <summary>
		/// 雰囲気2.
		/// </summary>
		public GuildMoodType MoodType2 { get; set; }

		/// <summary>
		/// 自動承認かどうか.
		/// </summary>
		public bool AutoApproval { get; set; }

		/// <summary>
		/// 好きなキャラクターのマスタID. Null when no character is chosen.
		/// </summary>
		public int? FavoriteCharacterMId { get; set; }

		/// <summary>
		/// 好きなキャラクター. Null when none is chosen.
		/// </summary>
		public CharacterInfo FavoriteCharacter
		{
			get { return FavoriteCharacterMId == null ? null : Characters.FirstOrDefault(c => c.Id == FavoriteCharacterMId.Value); }
		}

		/// <summary>
		/// 好きなキャラクター名. The "none" text when no character is chosen.
		/// </summary>
		public string FavoriteCharacterName
		{
			get
			{
				var character = FavoriteCharacter;
				return character == null ? Localizer.Localize("UI_TITLE_NONE_SELECT") : character.Name;
			}
		}

		/// <summary>
		/// 好きなキャラクターのいるギルドに限るかどうか.
		/// </summary>
		public bool IsExistCharacter { get; set; }

		/// <summary>
		/// 並び順.
		/// </summary>
		public GuildSearchSortType SortType { get; set; }

		/// <summary>
		/// 満員のギルドも含めるかどうか.
		/// </summary>
		public bool IsIncludeFullMember { get; set; }
	}
}

using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// 他ユーザー情報.
	/// ViewクラスとDMのVOの仲介役. Applicants are shown with this; guild members use the
	/// GuildUserInfo subclass.
	/// </summary>
	public class OtherUserInfo
	{
		/// <summary>
		/// VOから生成する. A null VO gives null, so padded member slots stay empty.
		/// </summary>
		public static OtherUserInfo Create(OtherUserVO vo)
		{
			return vo == null ? null : new OtherUserInfo(vo);
		}

		protected OtherUserInfo(OtherUserVO vo)
		{
			Id = vo.Id;
			Name = vo.Name;
			NameAfterAt = vo.NameAfterAt;
			// The name and the part after the at mark read as one, e.g. Taro@Tokyo; with nothing
			// after the mark only the name shows.
			TotalName = string.IsNullOrEmpty(vo.NameAfterAt) ? vo.Name : vo.Name + "@" + vo.NameAfterAt;
			Message = vo.Message;
			Tag = vo.Tag == null ? null : new TagInfo(vo.Tag);
			FavoriteCharacter = new CharacterInfo(vo.FavoriteCharacterMId);
			// The profile card is shown as a fresh card of that master id: level 1, no limit
			// break, the same way the shop shows a card product.
			ProfileCardStatus = vo.ProfileCharacterType == CharacterType.Yokai
				? new CardStatusInfo(new YokaiCardVO(vo.ProfileCardMId))
				: new CardStatusInfo(new StudentCardVO(vo.ProfileCardMId));
			Level = vo.Level;
			LevelText = Localizer.Localize("UI_PARAM_LEVEL") + vo.Level;
			// The server sends the last login as a timestamp; the list shows how long ago it was.
			LastLoginAt = TimeUtil.ConverToGuildLastLoginedAtTime(System.Math.Max(0L, Clock.Now() - vo.LastLoginAt));
			IsMe = vo.IsMe;
		}

		/// <summary>
		/// ユーザーID.
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// ユーザー名.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// ユーザー名(@以降).
		/// </summary>
		public string NameAfterAt { get; private set; }

		/// <summary>
		/// 表示名(ユーザー名@以降).
		/// </summary>
		public string TotalName { get; private set; }

		/// <summary>
		/// メッセージ.
		/// </summary>
		public string Message { get; private set; }

		/// <summary>
		/// 称号. Null when the user has set none.
		/// </summary>
		public TagInfo Tag { get; private set; }

		/// <summary>
		/// 好きなキャラクター.
		/// </summary>
		public CharacterInfo FavoriteCharacter { get; private set; }

		/// <summary>
		/// プロフィールカード.
		/// </summary>
		public CardStatusInfo ProfileCardStatus { get; private set; }

		/// <summary>
		/// レベル.
		/// </summary>
		public int Level { get; private set; }

		/// <summary>
		/// レベル表示文字列.
		/// </summary>
		public string LevelText { get; private set; }

		/// <summary>
		/// 最終ログイン日時(何分前、何時間前、何日前).
		/// </summary>
		public string LastLoginAt { get; private set; }

		/// <summary>
		/// 自分かどうか.
		/// </summary>
		public bool IsMe { get; private set; }
	}
}

using Product.DM.Private;

/// <summary>
/// 文字列の拡張
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// 本文中のプレイヤー名の差し込み位置（アカウントのユーザー名）
    /// </summary>
    public const string UserNameTag = "<user_name>";

    /// <summary>
    /// 本文中のストーリー名（姓）の差し込み位置
    /// </summary>
    public const string FirstNameTag = "<first_name>";

    /// <summary>
    /// 本文中のストーリー名（名）の差し込み位置
    /// </summary>
    public const string LastNameTag = "<last_name>";

    /// <summary>
    /// string.Formatの短縮形
    /// </summary>
    public static string F(this string format, params object[] args)
    {
        return string.Format(format, args);
    }

    /// <summary>
    /// SQLの文字列リテラルに埋め込めるようにする（'を''にする）
    /// </summary>
    public static string EscapeForQuery(this string self)
    {
        return self == null ? null : self.Replace("'", "''");
    }

    /// <summary>
    /// 台詞などに差し込まれたプレイヤーの名前を置き換える
    /// </summary>
    /// <remarks>
    /// Master texts mark the player's names with the tags above; each is replaced by the name
    /// held for the player. Before login there is no profile yet and the tags become empty. A
    /// null text stays null.
    /// </remarks>
    public static string ReplaceUserName(this string self)
    {
        if (string.IsNullOrEmpty(self) || self.IndexOf('<') < 0)
        {
            return self;
        }
        var profile = DataStore.Instance.UserData.Profile;
        return self
            .Replace(UserNameTag, profile == null ? string.Empty : profile.Name ?? string.Empty)
            .Replace(FirstNameTag, profile == null ? string.Empty : profile.StoryFirstName ?? string.Empty)
            .Replace(LastNameTag, profile == null ? string.Empty : profile.StoryLastName ?? string.Empty);
    }

    /// <summary>
    /// 数量の表示文字列。指定桁数を超える場合は最大値に「+」を付ける
    /// </summary>
    /// <remarks>
    /// For example 123 gives "123", and with 5 digits 123456 gives "99999+". Negative amounts are
    /// shown as they are.
    /// </remarks>
    public static string AmountAppearanceHasOverLimit(this int amount, int digits = 5)
    {
        long max = 1;
        for (int i = 0; i < digits; ++i)
        {
            max *= 10;
        }
        --max;
        return amount > max ? max + "+" : amount.ToString();
    }
}

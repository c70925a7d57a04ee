namespace Product.View.Model
{
	/// <summary>
	/// ユーザー情報画面で表示する挨拶の絞り込み.
	/// The order matches the tabs: greetings from the own guild first, then from other guilds.
	/// </summary>
	public enum GuildGreetFilterMode
	{
		/// <summary>
		/// 所属ギルド内の挨拶.
		/// </summary>
		Guild,
		/// <summary>
		/// 他ギルドからの挨拶.
		/// </summary>
		Other,
	}
}

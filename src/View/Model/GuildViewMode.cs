namespace Product.View.Model
{
	/// <summary>
	/// ギルドトップ画面の表示モード.
	/// The order matches the tabs of the guild top screen: info, chat, settings.
	/// </summary>
	public enum GuildViewMode
	{
		/// <summary>
		/// ギルド情報.
		/// </summary>
		Info,
		/// <summary>
		/// チャット.
		/// </summary>
		Chat,
		/// <summary>
		/// 設定.
		/// </summary>
		Settings,
	}
}

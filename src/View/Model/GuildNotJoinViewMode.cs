namespace Product.View.Model
{
	/// <summary>
	/// ギルド不参加トップ画面の表示モード.
	/// Create and Search are the two tabs; OnlySearch is the search opened from the menu, without
	/// tabs and without the create form.
	/// </summary>
	public enum GuildNotJoinViewMode
	{
		/// <summary>
		/// ギルド作成.
		/// </summary>
		Create,
		/// <summary>
		/// ギルド検索(申請中のギルドも表示).
		/// </summary>
		Search,
		/// <summary>
		/// 検索のみ.
		/// </summary>
		OnlySearch,
	}
}

namespace Product.View.Model
{
	/// <summary>
	/// ギルド情報タブ内のサブモード.
	/// The order matches the sub-tabs: the top (carousel and board) first, then the member list.
	/// </summary>
	public enum GuildInfoSubMode
	{
		/// <summary>
		/// トップ.
		/// </summary>
		Top,
		/// <summary>
		/// メンバー一覧.
		/// </summary>
		Member,
	}
}

namespace Product.View.Model
{
	/// <summary>
	/// メンバー一覧画面で行う操作.
	/// </summary>
	public enum MemberListActionMode
	{
		/// <summary>
		/// サブリーダーに任命する.
		/// </summary>
		AppointSubLeader,
		/// <summary>
		/// リーダーを委譲する.
		/// </summary>
		TransferLeader,
	}
}

namespace Product.DM
{
	/// <summary>
	/// 寮の種別（ガクセイ寮・ヨーカイ寮）
	/// </summary>
	/// <remarks>
	/// Used as the character_type of the master rows, so each member carries the value of the
	/// CharacterType living in that dormitory.
	/// </remarks>
	public enum DormitoryRoomType
	{
		/// <summary>ガクセイ寮</summary>
		Student = (int)CharacterType.Student,
		/// <summary>ヨーカイ寮</summary>
		Yokai = (int)CharacterType.Yokai,
	}
}

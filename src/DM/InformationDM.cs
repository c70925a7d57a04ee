using Product.DM.Private;


namespace Product.DM
{
	/// <summary>
	/// お知らせ Level をだー
	/// </summary>
	public static class InformationDM
	{
		/// <summary>
		/// 情報タイプ指定したら、情報取得ー
		/// </summary>
		/// <returns></returns>
		public static InformationVO GetInformation(InformationType type)
		{
			// Looks up the master entry for the given info type and wraps it as a view object.
			var info = InformationMaster.Get(type);
			return new InformationVO(info);
		}
	}
}

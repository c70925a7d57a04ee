namespace Product.DM.Private
{
	/// <summary>
	/// PAT情報データ
	/// </summary>
	public class PatData
	{
		public PatInfo PatInfo { get; private set; }

		public PatData()
		{
			// PatInfo stays null until the first Update.
			this.PatInfo = null;
		}

		/// <summary>
		/// データを更新
		/// </summary>
		public void Update(PatInfo patInfo)
		{
			this.PatInfo = patInfo;
		}
	}
}

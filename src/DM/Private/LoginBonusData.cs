namespace Product.DM.Private
{
	/// <summary>
	/// ログインボーナスデータ
	/// </summary>
	public class LoginBonusData
	{
		private long nextLoginBonusTime;

		public LoginBonusData()
		{
		}

		/// <summary>
		/// ログインボーナスを更新するか否か
		/// </summary>
		/// <value>true 更新する false 更新しない</value>
		public bool NeedFetchLoginBonus
		{
			get
			{
				// The default next time of 0 makes the first check request a fetch.
				return Clock.Now() >= this.nextLoginBonusTime;
			}
		}

		/// <summary>
		/// データを更新
		/// </summary>
		public void Update(long nextTime)
		{
			// The next time is taken only once the previous one has passed, so repeated updates
			// within a period keep the first value.
			if (!this.NeedFetchLoginBonus) return;
			this.nextLoginBonusTime = nextTime;
		}
	}
}

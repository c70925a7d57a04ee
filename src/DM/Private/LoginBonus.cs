/*
 * One received login bonus entry: the bonus id, the day index it belongs to and the total number
 * of days received. Each is a plain int field with a pass-through property.
 */
namespace Product.DM.Private
{
	[System.Serializable]
	public class LoginBonus : ApiParamBase
	{
		/// <summary>
		/// ボーナスID
		/// </summary>
		[UnityEngine.SerializeField]
		private int id;

		/// <summary>
		/// 何日目のログインボーナスか
		/// </summary>
		[UnityEngine.SerializeField]
		private int day;

		/// <summary>
		/// ログインボーナスを受け取った日数
		/// </summary>
		[UnityEngine.SerializeField]
		private int total_received_day;
	
		/// <summary>
		/// Stores the three values unchanged; nothing checks how day relates to total_received_day.
		/// </summary>
		public LoginBonus(int id, int day, int total_received_day)
		{
			n = true;
			this.id = id;
			this.day = day;
			this.total_received_day = total_received_day;
		}

		/// <summary>
		/// ボーナスID
		/// </summary>
		public int Id
		{
			get => this.id;
			set => this.id = value;
		}

		/// <summary>
		/// 何日目のログインボーナスか
		/// </summary>
		public int Day
		{
			get => this.day;
			set => this.day = value;
		}

		/// <summary>
		/// ログインボーナスを受け取った日数
		/// </summary>
		public int TotalReceivedDay
		{
			get => this.total_received_day;
			set => this.total_received_day = value;
		}
	}
}

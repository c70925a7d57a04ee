/*
 * Fills one row of a money purchase or payment history list from a MoneyHistoryInfo and exposes
 * its RectTransform for list layout.
 */
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
	/// <summary>
	/// ムーニー購入履歴・支払い履歴の詳細表示パーツ
	/// </summary>
	public class MenuMoneyHistoryParts : MonoBehaviour
	{
		[SerializeField]
		BasicText dateText;
		[SerializeField]
		BasicText nameText;
		[SerializeField]
		BasicText amountText;

		private RectTransform cachedTransform;
		public RectTransform CachedRectTransform
		{
			get { return this.cachedTransform ?? (this.cachedTransform = this.transform as RectTransform); }
		}

		public void Initialize(View.Model.MoneyHistoryInfo info)
		{
			dateText.text = info.Date;
			nameText.text = info.Name;
			amountText.text = info.Amount;
			// Entries with IsUse set are drawn red and all others sky blue, and all three labels
			// share that color.
			var fontColorType = info.IsUse ? FontColorType.Red : FontColorType.Skyblue;
			dateText.ColorType = amountText.ColorType = nameText.ColorType = fontColorType;
		}
	}
}

/*
 * Shows one age choice in the shop's age popup. Initialize sets both labels from a ShopAgeInfo and
 * wraps the selection callback so it passes that entry's age. A tap on the button runs it.
 */
namespace Product.View.Parts {
	using UnityEngine.UI;
	using UnityEngine;
	using Product.DM;
	using Product.UI.Component;
	using Product.View.Model;

	/// <summary>
	/// 年齢選択パーツ
	/// </summary>
	public class ShopAgeParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler {
		// A tap on the age button selects it.
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { this.OnClickAge(); }

		[SerializeField] private BasicText ageText;
		[SerializeField] private BasicText maxPurchaseText;

		private System.Action onSelectAge;

		public void Initialize(ShopAgeInfo info, System.Action<int> onSelectAge) {
			// Captures info, so a tap later reports that entry's Age. An entry with Age 15, for
			// example, calls onSelectAge(15).
			this.onSelectAge = () => { onSelectAge.SafeInvoke(info.Age);};

			// Both labels are set through DicKey rather than through text.
			this.ageText.DicKey = info.AgeText;
			maxPurchaseText.DicKey = info.MaxPurchaseByMonth;
		}

		public void OnClickAge() {
			onSelectAge.SafeInvoke();
		}
	}
}

/*
 * Handles the shop's age confirmation. One Show opens the age selection popup for a shop model.
 * The other opens a red not-enough-money popup whose OK button leads to that age popup with the
 * same model. Initialize fills the popup with one pooled ShopAgeParts button per age entry.
 * Picking an age records it on the model and runs the close callback. OpenMeneyShop opens the
 * money product screen only once an age is selected. DestroyButtons returns the spawned buttons to
 * the pool.
 */
namespace Product.View.Parts {
	using UnityEngine;
	using UnityEngine.UI;
	using Product.View.Model;

	/// <summary>
	/// ショップ画面/年齢選択確認画面
	/// </summary>
	public class ShopAgeConfirmParts : MonoBehaviour {
		[SerializeField] private RectTransform ageButtonRoot;

		ShopModel model;
		GameObject[] spawnAgeButtons;

		/// <summary>
		/// 年齢入力画面を出現させる
		/// </summary>
		public static void Show(ShopModel shopModel = null) {
			// A null shopModel is replaced by a new ShopModel before the content is built.
			PopupBaseParts.Create(
				ScreenRoot.Popup,
				CommonPopupAttr.None,
				new ShopAgeConfirmContent(shopModel ?? new ShopModel())
			);
		}

		public static void Show(string titleKey, ShopModel shopModel = null) {
			// The title comes from titleKey and the body from the money-not-enough text. Cancel
			// has no action. OK reopens this class's age popup with the same model, which may be
			// null.
			var content = new SimplePopupContent(
				titleKey,
				"UI_DES_BUY_ITEM_MONEY_NOT_ENOUGH",
				PopupContentColor.Red,
				PopupContentButton.Negative,
				"UI_BUTTON_CANCEL",
				Product.UI.Component.ButtonSoundType.Cancel,
				null,
				PopupContentButton.Positive,
				"UI_BUTTON_OK",
				Product.UI.Component.ButtonSoundType.Ok,
				() => {
					ShopAgeConfirmParts.Show(shopModel);
				},
				true,
				true,
				false);

			PopupBaseParts.CreateSimple(
				ScreenRoot.Popup,
				CommonPopupAttr.None,
				content
			);
		}

		public void Initialize(ShopModel shopModel, System.Action onClose) {
			model = shopModel;

			var list = model.GetAgeList();
			// One pooled button per age entry. The array is kept so DestroyButtons can return
			// every button later.
			this.spawnAgeButtons = new GameObject[list.Count];
			for(int i=0; i<list.Count; ++i) {
				var data = list[i];
				var obj = ResourceManager.GetSync<GameObject>("Parts/Shop/ShopAgeParts", ScreenManager.CurrentScreen.CacheKey);
				spawnAgeButtons[i] = obj;

				var tr = obj.transform;
				// Parenting with worldPositionStays false, then resetting scale and rotation,
				// places a pooled object in the root's layout wherever it was before.
				tr.SetParent(this.ageButtonRoot, false);
				tr.localScale = Vector3.one;
				tr.localRotation = Quaternion.identity;

				var partsAge = obj.GetComponent<ShopAgeParts>();
				// Any age choice is recorded on the model before onClose runs.
				partsAge.Initialize(data, (age) => {
					model.SelectAge(age);
					onClose.SafeInvoke();
				});
			}

			// Rebuilds at once so the layout places the new buttons before the next frame.
			LayoutRebuilder.ForceRebuildLayoutImmediate(this.ageButtonRoot);
		}

		public void OpenMeneyShop() {
			// Does nothing until an age has been selected on the model.
			if (!model.IsSelectedAge) return;
			ScreenManager.AddScreenWithLoading(
				ScreenRoot.Content,
				new Product.View.Screen.ShopMoneyProductScreen.Loader(model),
				"Screen/ShopMoneyProductScreen",
				ResourceCacheKey.Shop,
				null);
		}

		public void DestroyButtons() {
			// Walks the array that Initialize filled, so Initialize must have run first.
			this.spawnAgeButtons.ForEach(b => ResourceManager.ReturnRecyclePool(b));
			this.spawnAgeButtons = null;
		}
	}
}

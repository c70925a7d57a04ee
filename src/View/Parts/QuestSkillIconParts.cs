/*
 * Shows a skill as a diamond-shaped button in a row. Create pulls a pooled instance, rotates it 45
 * degrees, counter-rotates the icon so the picture stays upright, places it by index and row, and
 * stores the SkillInfo and click action. The button's enabled and gray state follows the canUse
 * argument, while a blinking highlight follows info.CanUse. Clicking passes the stored SkillInfo
 * to the stored action. Clear stops the blink and drops the action before pooling.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts {
	/// <summary>
	/// スキルアイコンパーツ
	/// </summary>
	public class QuestSkillIconParts : MonoBehaviour {
		/// <summary>端からの高さ</summary>
		const float TopPos = -53.6f;
		/// <summary>下端からの高さ</summary>
		const float BottomPos = -104.9f;
		/// <summary>横のズレ</summary>
		const float SideDelta = 49.7f;
		/// <summary>エフェクトイメージの最初の色</summary>
		static readonly Color EffectImageFirstColor = new Color(1f, 1f, 1f, 0f);

		/// <summary>ボタン</summary>
		[SerializeField] BasicButton button = null;
		/// <summary>アイコン</summary>
		[SerializeField] Image icon = null;
		/// <summary>使用可能エフェクト</summary>
		[SerializeField] Image effectImage = null;
		/// <summary>SkillInfo</summary>
		SkillInfo info = null;
		/// <summary>使用可能アニメ</summary>
		AbstractGoTween availableTween = null;
		/// <summary>クリック時のアクション</summary>
		System.Action<SkillInfo> clickAction = null;

		// The editor wired the button to OnClick.
		void Awake() { button.ClickHandler.AddListener(OnClick); }

		/// <summary>ボタンクリック時</summary>
		public void OnClick() {
			// Passes the SkillInfo that Create stored on this instance.
			clickAction.SafeInvoke(info);
		}

		/// <summary>生成</summary>
		public static QuestSkillIconParts Create(int index, bool bottom, Transform parent, System.Action<SkillInfo> clickAction, SkillInfo info, bool canUse) {
			// A null info gives no object, so callers must handle a null return.
			if (info == null) {
				return null;
			}

			var iconObject = ResourceManager.GetSync<GameObject>("Parts/QuestSkillIconParts", ScreenManager.CurrentScreen.CacheKey);
			iconObject.transform.SetParent(parent);
			iconObject.transform.SetAsLastSibling();
			iconObject.transform.localScale = Vector3.one;
			iconObject.transform.localRotation = Quaternion.Euler(0f, 0f, 45);
			// x = 49.7 × (index − 1). Index 0 gives −49.7, index 1 gives 0 and index 2 gives 49.7,
			// so index 1 is centered. y is −104.9 for the bottom row, otherwise −53.6.
			iconObject.transform.localPosition = new Vector3(SideDelta * (index - 1), bottom ? BottomPos : TopPos, 0f);
			var iconParts = iconObject.GetComponent<QuestSkillIconParts>();
			iconParts.info = info;
			iconParts.clickAction = clickAction;
			// Cancels the parent's 45-degree turn so the sprite is shown upright inside the
			// diamond.
			iconParts.icon.transform.localRotation = Quaternion.Euler(0f, 0f, -45f);
			iconParts.UpdateView(info, bottom, canUse);
			return iconParts;
		}

		/// <summary>ロック</summary>
		public void Lock() {
			// Only UpdateView, run from the next Create, sets these flags back from canUse.
			button.IsEnabled = false;
			button.IsGray = true;
		}

		/// <summary>破棄</summary>
		public void Clear() {
			UpdateAvailable(false);
			clickAction = null;
			ResourceManager.ReturnRecyclePool(gameObject);
		}

		/// <summary>更新</summary>
		void UpdateView(SkillInfo info, bool bottom, bool canUse) {
			icon.sprite = ResourceManager.GetSync<Sprite>(info.IconAssetPath, ScreenManager.CurrentScreen.CacheKey);
			// The button state comes from the canUse argument, not from info.CanUse, so the two
			// can differ.
			button.IsEnabled = canUse;
			button.IsGray = !canUse;

			// The highlight follows info.CanUse, which is independent of the button's enabled
			// state set just above.
			UpdateAvailable(info.CanUse);
		}

		/// <summary>使用可能状態更新</summary>
		void UpdateAvailable(bool available) {
			if (available) {
				effectImage.gameObject.SetActive(true);
				effectImage.color = EffectImageFirstColor;
				// The effect starts fully transparent and blinks. The tween is kept so
				// UpdateAvailable(false) can finish and destroy it later.
				availableTween = effectImage.Blink(0f, 0.5f, 0.5f);
				availableTween.play();
				Go.addTween(availableTween);
			} else {
				// When nothing is blinking, a false call only hides the effect image.
				if (availableTween != null) {
					availableTween.CompleteImmediate();
					availableTween.SafeDestroy();
					availableTween = null;
				}
				effectImage.gameObject.SetActive(false);
			}
		}
	}
}

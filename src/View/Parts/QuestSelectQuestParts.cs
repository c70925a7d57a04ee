/*
 * Shows one quest cell in quest selection. ResetView stores the quest info and click callback,
 * then fills each assigned widget: difficulty, name, a cost icon chosen by quest category, the
 * cost amount and a clear badge. An uncleared quest also gets an animated new badge, which Update
 * advances every frame and Clear disposes. A tap on the cell runs the stored callback. The
 * drop-item button, registered in Awake, opens the reward list popup with the quest's drop items.
 */
namespace Product.View.Parts {
	using Product.DM;
	using Product.UI.Component;
	using Product.UI.Effect;
	using Product.View.Model;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// クエスト選択|クエストパーツ
	/// </summary>
	public class QuestSelectQuestParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler {
		/// <summary>
		/// Cost is shown as a negative, so an amount of 10 renders as "-10".
		/// </summary>
		private const string ConsumeResourceFormat = "-{0}";
		private static readonly string StaminaIconPath = ViewConst.GetAssetBundlePath("ui_common", "heart_icon");
		private static readonly string ChallengeConsumeResourceIconPath = ViewConst.GetAssetBundlePath("ui_quest_select", "challenge_resource_icon");
		/// <summary>
		/// Offset given to the new badge through TransformSetting, relative to newBadgeRoot.
		/// </summary>
		private static readonly Vector3 NewBadgePosition = new Vector3(-35f, -15f, 0.0f);
		private static readonly string NewBadgeState = "Default";

		[SerializeField] private BasicText difficultyText;
		[SerializeField] private BasicText nameText;
		[SerializeField] private Image consumeResourceImage;
		[SerializeField] private BasicText consumeResourceAmountText;
		[SerializeField] private GameObject clearBadge;
		[SerializeField] private Transform newBadgeRoot;
		[SerializeField] private BasicButton dropItemButton;

		private QuestSelectQuestInfo info;
		private RectTransform cachedRectTransform;
		private System.Action clickCallback;

		private AnimationEffect newBadgeEffect;

		public RectTransform CachedRectTransform {
			// Caches the RectTransform on first access. The result is null if the transform is not
			// a RectTransform.
			get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
		}

		private void Update() {
			// The badge animation is advanced by hand here each frame. With no badge, as for a
			// cleared quest or after Clear, Update does nothing.
			if(this.newBadgeEffect == null) {
				return;
			}
			this.newBadgeEffect.Update();
		}

		public virtual void ResetView(QuestSelectQuestInfo info, System.Action clickCallback = null) {
			this.info = info;
			this.clickCallback = clickCallback;
			// Each widget is null-checked, so a prefab variant may leave any of them unassigned.
			if(this.difficultyText != null) {
				this.difficultyText.DicKey = info.Difficulty.ToDicKey();
			}
			if(this.nameText != null) {
				this.nameText.text = info.Name;
			}
			if(this.consumeResourceImage != null) {
				// Challenge quests show the challenge resource icon, cached with the current
				// screen. Every other category shows the stamina heart from the Common cache.
				this.consumeResourceImage.sprite = info.Category == QuestCategory.Challenge
					? ResourceManager.GetSync<Sprite>(
						ChallengeConsumeResourceIconPath,
						ScreenManager.CurrentScreen.CacheKey)
					: ResourceManager.GetSync<Sprite>(StaminaIconPath, ResourceCacheKey.Common);
			}
			if(this.consumeResourceAmountText != null) {
				this.consumeResourceAmountText.text = string.Format(ConsumeResourceFormat, info.ConsumeResourceAmount);
			}
			if(this.clearBadge != null) {
				this.clearBadge.SetActive(info.IsClear);
			}
			// Only uncleared quests create a badge effect. It is parented under newBadgeRoot,
			// moved to NewBadgePosition and started in the Default state.
			if (this.newBadgeRoot != null && !info.IsClear) {
				this.newBadgeEffect = new AnimationEffect("anim_new|newBadge", ScreenManager.CurrentScreen.CacheKey);
				this.newBadgeEffect.Initialize(newBadgeRoot);
				this.newBadgeEffect.TransformSetting(NewBadgePosition);
				this.newBadgeEffect.Play(NewBadgeState);
			}
		}

		public void Clear() {
			// Disposes the badge and drops the reference, so Update stops advancing it until
			// ResetView creates another.
			if (this.newBadgeEffect != null) {
				this.newBadgeEffect.Dispose();
				this.newBadgeEffect = null;
			}
		}

		public void OnClickDropItem() {
			// Opens the reward list popup with the drop items of the quest last passed to
			// ResetView.
			QuestSelectRewardListParts.Show(info.DropItems);
		}


		public void OnClickCell() {
			clickCallback.SafeInvoke();
		}

		// The editor wired a tap on the cell to OnClickCell and its drop item button to OnClickDropItem.
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnClickCell(); }
		/// <summary>
		/// The listener is added once here, not in ResetView, so reusing the cell does not stack
		/// handlers.
		/// </summary>
		private void Awake() { dropItemButton.ClickHandler.AddListener(OnClickDropItem); }
	}
}

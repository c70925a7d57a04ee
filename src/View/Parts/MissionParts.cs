/*
 * One row of a mission list. ResetView takes a MissionInfo and two callbacks, loads the row
 * background and icon asynchronously, and fills in the description and progress. It also shows the
 * detail button, receive button and clear mark according to the mission's state. Awake hooks the
 * buttons to OnClickDetail and OnClickReceive. These pass the stored info to the callbacks from
 * the latest ResetView, so a reused row reports its current mission.
 */
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	討伐課題管理のリスト内のパーツ
	/// [Summary]		改修作業時に修正しやすくする為に抜き出した
	/// [CreateDate]	2017/05/28
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	[DisallowMultipleComponent]
	[RequireComponent(typeof(RectTransform))]
	public class MissionParts : MonoBehaviour
	{
		// 通常時の背景
		private static readonly string DefaultBackgroundPath = ViewConst.GetAssetBundlePath("ui_common", "list_bg_ll");
		// 次のランクまでにクリアしなければならないisのあるやつ用のデザイン
		private static readonly string SpecialBackgroundPath = ViewConst.GetAssetBundlePath("ui_common", "list_bg_pink_ll");
		[SerializeField]
		private Image bg;
		[SerializeField]
		private Image icon;
		[SerializeField]
		private BasicText detailText;
		[SerializeField]
		private BasicSlider progressBar;
		[SerializeField]
		private BasicText progressText;
		[SerializeField]
		private BasicButton detailButton;
		[SerializeField]
		private BasicButton receiveButton;
		[SerializeField]
		private GameObject clearImage;
		private MissionInfo info;
		private System.Action<MissionInfo> onClickDetail;
		private System.Action<MissionInfo> onClickReceive;
		private RectTransform cachedRectTransform;

		// The editor wired the detail and receive buttons to OnClickDetail and OnClickReceive.
		void Awake() { detailButton.ClickHandler.AddListener(OnClickDetail); receiveButton.ClickHandler.AddListener(OnClickReceive); }

		/// <summary>
		/// キャッシュしたRectTransformを返す
		/// </summary>
		public RectTransform CachedRectTransform
		{
			get
			{
				return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform);
			}
		}

		/// <summary>
		/// 詳細ボタン押下
		/// </summary>
		public void OnClickDetail()
		{
			onClickDetail.SafeInvoke(info);
		}

		/// <summary>
		/// 報酬ボタン押下
		/// </summary>
		public void OnClickReceive()
		{
			onClickReceive.SafeInvoke(info);
		}

		/// <summary>
		/// リストから呼び出すリセット処理
		/// </summary>
		/// <param name="info"></param>
		public void ResetView(MissionInfo info, System.Action<MissionInfo> onClickDetail
			, System.Action<MissionInfo> onClickReceive)
		{
			this.info = info;
			this.onClickDetail = onClickDetail;
			this.onClickReceive = onClickReceive;
			// AllBeginner and AllDaily missions get the pink background; every other type gets the
			// default one.
			bool isSpecial = (info.MissionType == MissionType.AllBeginner || info.MissionType == MissionType.AllDaily);
			// Sprites are assigned inside the load callbacks. Until a load completes, the image
			// keeps whatever sprite it already had.
			ResourceManager.GetAsync<Sprite>(isSpecial ? SpecialBackgroundPath : DefaultBackgroundPath, ResourceCacheKey.Tmp, sprite => bg.sprite = sprite);
			ResourceManager.GetAsync<Sprite>(info.AssetPath, ResourceCacheKey.Tmp, sprite => icon.sprite = sprite);
			detailText.text = info.Description;
			// Progress 3 with MaxProgress 5 shows "3/5". The bar takes ProgressRate, a separate
			// field, rather than computing a ratio from these two.
			progressText.text = info.Progress + "/" + info.MaxProgress;
			progressBar.value = info.ProgressRate;
			// Three states follow. Not cleared and not rewarded: detail shown, receive hidden.
			// Cleared but not rewarded: receive shown, detail hidden. Rewarded: both hidden. The
			// clear mark follows IsClear alone.
			detailButton.gameObject.SetActive(!(info.IsGainedReward || info.IsClear));
			receiveButton.gameObject.SetActive(info.IsClear && !info.IsGainedReward);
			clearImage.SetActive(info.IsClear);
		}
	}
}

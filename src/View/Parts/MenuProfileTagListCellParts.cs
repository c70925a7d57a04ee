/*
 * Two cell classes for the tag selection list. The base class stores the info and click callback,
 * shows the setting badge and cursor from the info, and subscribes to selection changes so the
 * cursor follows later updates. OnClick reports the info and Clear unsubscribes. The derived cell
 * adds name, description and thumbnail, plays an animated new badge for new tags, and disables and
 * grays its button for tags not gained; its Clear also disposes the badge effect.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;
using Product.UI.Effect;
using Image = UnityEngine.UI.Image;

namespace Product.View.Parts
{
	/// <summary>
	/// タグチ設定画面で使うリストの UI 表示ベースパーツクラス
	/// </summary>
	public class MenuProfileTagListCellBaseParts : MonoBehaviour
	{
		#region Serialize variables

		[SerializeField]
		private GameObject selectCursor;

		[SerializeField]
		private GameObject settingBadge;

		#endregion

		#region Private variables

		private MenuUserProfileTagSelectableInfo info;
		private Action<MenuUserProfileTagSelectableInfo> onClickCell;

		private RectTransform cachedTransform;

		#endregion

		public RectTransform CachedRectTransform
		{
			get { return this.cachedTransform ?? (this.cachedTransform = this.transform as RectTransform); }
		}

		/// <summary>
		/// リストセルのセットアップを行う
		/// </summary>
		public virtual void Setup(MenuUserProfileTagSelectableInfo info, Action<MenuUserProfileTagSelectableInfo> onClickCell)
		{
			this.info = info;
			this.onClickCell = onClickCell;

			// デフォルト状態で設定済みだったらタグチ設定中バッジを表示する or していない
			this.settingBadge.SetActive(info.IsCurrentSetting);
			// デフォルト状態で選択中だったら選択中カーソルを表示する or していない
			this.selectCursor.SetActive(info.IsSelected);

			// リストセルの選択状態の更新イベントを登録
			info.AddSelectedHandler((isSelect) => 
			{
				this.selectCursor.SetActive(isSelect);
			});
		}

		public void OnClick()
		{
			onClickCell.SafeInvoke(info);
		}

		public virtual void Clear()
		{
			// Removes the handler that Setup added, so the info no longer drives this cell's
			// cursor once the cell is reused.
			info.RemoveSelectedHandler();
		}
	}

	/// <summary>
	/// タグチ設定画面で使うリストの UI 表示子パーツクラス
	/// </summary>
	public class MenuProfileTagListCellParts : MenuProfileTagListCellBaseParts
	{
		#region Static variables

		/// <summary>
		/// Local position and animation state for the new badge, applied in Setup only when the tag
		/// is new.
		/// </summary>
		private static readonly Vector3 NewBadgePosition = new Vector3(-41f, -4f, 0f);
		private static readonly string NewBadgeState = "Default";

		#endregion

		#region Serialize variables

		[SerializeField]
		private BasicButton cellButton;

		[SerializeField]
		private BasicText tagName;

		[SerializeField]
		private BasicText tagDescription;

		[SerializeField]
		private Image thumbnail;

		[SerializeField]
		private Transform newBadgeRoot;

		#endregion

		#region Private variables

		private AnimationEffect newBadgeEffect;

		#endregion

		// The editor wired the cell button to OnClick.
		void Awake() { cellButton.ClickHandler.AddListener(OnClick); }

		public override void Setup(MenuUserProfileTagSelectableInfo info, Action<MenuUserProfileTagSelectableInfo> onClickCell)
		{
			base.Setup(info, onClickCell);

			this.tagName.text = info.Name; // タグの名前
			this.tagDescription.text = info.Description; // タグの説明
			// タグのサムネイルをスプライトで設定する
			this.thumbnail.sprite = ResourceManager.GetSync<Sprite>(info.ThumbnailAssetPath, ScreenManager.CurrentScreen.CacheKey);

			if (info.IsNew)
			{
				// Each Setup on a new tag creates a fresh effect; Clear disposes it and resets the
				// field.
				this.newBadgeEffect = new AnimationEffect("anim_new|newBadge", ScreenManager.CurrentScreen.CacheKey);
				this.newBadgeEffect.Initialize(this.newBadgeRoot);
				this.newBadgeEffect.TransformSetting(NewBadgePosition);
				this.newBadgeEffect.Play(NewBadgeState);
			}

			// タグが未所持だったらタッチ出来ないようにする
			this.cellButton.IsEnabled = info.IsGained;
			// The gray look matches the disabled state, so tags not gained look untappable.
			this.cellButton.IsGray = !info.IsGained;
		}

		public override void Clear()
		{
			base.Clear();

			// The check skips cells whose tag was not new, and a second Clear finds the field
			// already null.
			if(this.newBadgeEffect != null)
			{
				this.newBadgeEffect.Dispose();
				this.newBadgeEffect = null;
			}
		}
	}
}

/*
 * One row of the notice list. ResetView stores a NotificationInfo and fills the importance
 * background, type label, date and title. A pointer click opens a popup showing that same info
 * through NotificationContent. The row must have been reset before a click, since OnClick reads
 * the stored info.
 */
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	お知らせのリストのセル
	/// [CreateDate]	2017/06/07
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	public class NotificationListCellParts : MonoBehaviour, IPointerClickHandler
	{
		[SerializeField]
		private NoneToggleTransition typeBackground;
		[SerializeField]
		private BasicText typeNameText;
		[SerializeField]
		private BasicText dateText;
		[SerializeField]
		private BasicText titleText;

		private NotificationInfo info;
		private RectTransform cachedRectTransform;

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
		/// 通知リスト一覧で使用する表示更新処理
		/// </summary>
		/// <param name="info"></param>
		public void ResetView(NotificationInfo info)
		{
			typeBackground.OnValueChange(info.IsImportant);
			// The previous text is cleared before the new dictionary key is assigned, so a reused
			// cell's label starts empty.
			typeNameText.ClearText();
			typeNameText.DicKey = info.TypeNameKey;
			dateText.text = info.Date;
			titleText.text = info.Title;
			this.info = info;
		}

		/// <summary>
		/// セルのボタンが押下された時
		/// </summary>
		/// <summary>The editor wired the cell's tap to OnClick.</summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			OnClick();
		}

		public void OnClick()
		{
			// Adds the popup at the Popup layer with a close button and no frame, holding this
			// single content entry.
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame,
				new IPopup[] { new NotificationContent(info) });
		}
	}
}

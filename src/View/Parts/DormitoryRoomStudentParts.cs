using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// @cond DORMITORYROOMSCENE
	/**
	 * @~japanese
	 * @brief 寮の部屋の学生パーツクラス
	 * @~english
	 * @brief This is a class of the dormitory room's student parts.
	 * @~
	 */
	public class DormitoryRoomStudentParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
	{
		/**
		 * @~japanese
		 * @brief アイコン画像のフィールド
		 * @~english
		 * @brief This is a icon image field.
		 * @~
		 */
		[SerializeField]
		private Image iconImage;

		/**
		 * @~japanese
		 * @brief 不在イメージオブジェクトのフィールド
		 * @~english
		 * @brief This is a absence image object field.
		 * @~
		 */
		[SerializeField]
		private GameObject absenceObj;

		/**
		 * @~japanese
		 * @brief 不在マスク切り替え用のトランスフォームのフィールド
		 * @~english
		 * @brief 
		 * @~
		 */
		[SerializeField]
		private Transform absenceMaskRoot;

		/**
		 * @~japanese
		 * @brief 不在テキストのフィールド
		 * @~english
		 * @brief This is a absence text field.
		 * @~
		 */
		[SerializeField]
		private BasicText absenceText;

		/**
		 * @~japanese
		 * @brief アラートイメージのフィールド
		 * @~english
		 * @brief This is a alert image field.
		 * @~
		 */
		[SerializeField]
		private Graphic alertImage;

		/**
		 * @~japanese
		 * @brief クールタイムイメージのフィールド
		 * @~english
		 * @brief This is a cool time image field.
		 * @~
		 */
		[SerializeField]
		private GameObject coolTimeImage;

		private DormitoryStudentInfo info;

		private DormitoryRoomInfo roomInfo;

		private AbstractGoTween alertTween;

		private System.Action<DormitoryRoomInfo, DormitoryStudentInfo> clickAction;

		private static readonly Color NormalColor = Color.white;

		/// <summary>
		/// A grey tint used for the icon of an absent student.
		/// </summary>
		private static readonly Color DisableColor = new Color(0.7f, 0.7f, 0.7f);

		/**
		 * @~japanese
		 * @brief 非アクティブになると呼び出される
		 * @~english
		 * @brief It is called when deactivated.
		 * @~
		 */
		private void OnDisable()
		{
			if(this.alertTween != null)
			{
				// The blink tween is ended and destroyed when the object is deactivated, so no
				// tween keeps running on a pooled or hidden object.
				this.alertTween.complete();
				this.alertTween.destroy();
			}

			this.alertTween = null;
		}

		/**
		 * @~japanese
		 * @brief 学生パーツの表示設定
		 * @param room 表示設定を行う寮の部屋のデータ
		 * @param student 表示設定を行う学生のデータ
		 * @param clickAction クリック時のコールバック
		 * @~english
		 * @brief Display settings of the student parts.
		 * @param room [in] Dormitory room data to set the display
		 * @param student [in] Student data to set the display
		 * @param clickAction [in] Callback when clicking
		 * @~
		 */
		public void ResetView(DormitoryRoomInfo room, DormitoryStudentInfo student, System.Action<DormitoryRoomInfo, DormitoryStudentInfo> clickAction)
		{
			gameObject.SetActive(true);
			this.info = student;
			this.roomInfo = room;
			this.clickAction = clickAction;

			// ResetView runs every refresh step, because this part is reused across students and
			// any state left out would be stale.
			this.LoadIcon();
			this.RefreshAbsence();
			this.RefreshAlertIcon();
			this.RefreshCoolTimeIcon();
		}

		/**
		 * @~japanese
		 * @brief 非表示
		 * @~english
		 * @brief It is not displayed.
		 * @~
		 */
		public void Hide()
		{
			this.ResetTween();
			gameObject.SetActive(false);
		}

		/**
		 * @~japanese
		 * @brief キャラクタアイコンをクリック時の処理
		 * @~english
		 * @brief The process when clicking on the character icon.
		 * @~
		 */
		// The editor wired a tap on the character to OnClickCharacter.
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnClickCharacter(); }

		public void OnClickCharacter()
		{
			this.clickAction.SafeInvoke(this.roomInfo, this.info);
		}

		/**
		 * @~japanese
		 * @brief 不在文言、不在マスク状態の更新
		 * @~english
		 * @brief Update the text and the  state of the absence mask.
		 * @~
		 */
		private void RefreshAbsence()
		{
			this.absenceObj.gameObject.SetActive(!this.info.IsExist);

			if(this.info.IsExist) {
				// A present student's icon moves back out of the absence mask. Sibling index 1
				// restores its draw order among this object's children.
				this.iconImage.transform.SetParent(transform);
				this.iconImage.transform.SetSiblingIndex(1);
				this.iconImage.color = NormalColor;
			} else {
				// An absent student's icon moves under the mask root and gets the grey tint.
				this.iconImage.transform.SetParent(this.absenceMaskRoot);
				this.iconImage.color = DisableColor;
				this.absenceText.text = this.info.AbsenceText;
			}
		}
		
		/**
		 * @~japanese
		 * @brief アラートアイコンの更新
		 * @~english
		 * @brief Update the icon of the alert.
		 * @~
		 */
		private void RefreshAlertIcon()
		{
			// Any blink from the previous student is stopped first, so tweens never pile up when
			// the view is refreshed.
			this.ResetTween();
			this.alertImage.gameObject.SetActive(this.info.IsNew);

			if(this.info.IsNew)
			{
				this.alertTween = this.alertImage.BadgeBlink();
				this.alertTween.play();
				Go.addTween(this.alertTween);
			}
		}

		/**
		 * @~japanese
		 * @brief クールタイムアイコンの更新
		 * @~english
		 * @brief Update the icon of the cool time.
		 * @~
		 */
		private void RefreshCoolTimeIcon()
		{
			this.coolTimeImage.SetActive(this.info.IsInCoolTime);
		}

		/**
		 * @~japanese
		 * @brief パーツが表示された際の動きの状態をリセットする
		 * @~english
		 * @brief The Reset the state of the movement when the part was displayed.
		 * @~
		 */
		private void ResetTween()
		{
			if(this.alertTween == null)
			{
				return;
			}

			this.alertTween.CompleteImmediate();
			this.alertTween.SafeDestroy();
			this.alertTween = null;
			// Hides the badge as well, so ResetTween leaves no badge showing on its own.
			this.alertImage.gameObject.SetActive(false);
		}

		/**
		 * @~japanese
		 * @brief アイコン画像の表示処理
		 * @~english
		 * @brief Display process of the icon.
		 * @~
		 */
		private void LoadIcon()
		{
			this.iconImage.sprite = ResourceManager.GetSync<Sprite>(this.info.IconPath, ScreenManager.CurrentScreen.CacheKey);
		}
	}
	/// @endcond
}

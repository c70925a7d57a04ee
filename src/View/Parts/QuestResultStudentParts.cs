/*
 * Shows one student's level and EXP gauge on the result page. Setup stores the before and after
 * values from a QuestResultStudentInfo, or hides the level and gauge when the info is null.
 * CreateExpAnimation later turns the stored values into a gauge flow through
 * QuestResultExpParts.CreateExpGaugeAnimation, rewriting the level label at each level gained, so
 * Setup must be called first.
 */
using Product.DM;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// キャラクターのEXPゲージの表示
	/// </summary>
	public class QuestResultStudentParts : MonoBehaviour
	{
		[SerializeField]
		private Image studentImage = null;
		[SerializeField]
		private GameObject levelBackground = null;
		[SerializeField]
		private Product.UI.Component.BasicText levelText = null;
		[SerializeField]
		private Product.UI.Component.BasicSlider expSlider = null;
		[SerializeField]
		private RectTransform levelUpIcon = null;
        [SerializeField]
        private Product.UI.Component.BasicText addIntimacyText = null;

		private QuestResultStudentInfo student = null;
		private int beforeLevel = 0;
		private int levelUpCount = 0;
		private float currentExpRate = 0.0f;

		private string levelFormat = null;

		public void Setup(QuestResultStudentInfo studentInfo)
		{
			this.student = studentInfo;

			// A null student hides the level and gauge but not the image. CreateExpAnimation then
			// returns null, and the caller skips this slot.
			var exist = (this.student != null);
			this.levelBackground.SetActive(exist);
			this.levelText.gameObject.SetActive(exist);
			this.expSlider.gameObject.SetActive(exist);

            // 存在しない場合は以下の処理のスキップ
			if (!exist)
			{
				return;
			}

			studentImage.sprite = ResourceManager.GetSync<Sprite>(this.student.AssetPath, ScreenManager.CurrentScreen.CacheKey);

			this.levelFormat = Localizer.Localize("UI_PARAM_LEVEL");
			// The label is the localized prefix joined directly to the number, and the animation
			// callback rebuilds it the same way.
			this.levelText.text = this.levelFormat + studentInfo.BeforeLevel;
			this.expSlider.value = studentInfo.BeforeExpRate;
			this.beforeLevel = studentInfo.BeforeLevel;
			// Example: before level 3 and after level 5 give 2 full gauge fills before the final
			// partial fill to AfterExpRate.
			this.levelUpCount = studentInfo.AfterLevel - studentInfo.BeforeLevel;
			this.currentExpRate = studentInfo.AfterExpRate;

            // The intimacy label is shown only when intimacy was gained, but its text is written
            // in either case.
            this.addIntimacyText.gameObject.SetActive(studentInfo.HasGainedIntimacy);
            this.addIntimacyText.text = studentInfo.GainedIntimacyText;
        }

		public GoTweenFlow CreateExpAnimation()
		{
			if (this.student == null)
			{
				return null;
			}

			return QuestResultExpParts.CreateExpGaugeAnimation(this.expSlider, this.beforeLevel, this.levelUpCount, this.currentExpRate, this.levelUpIcon, lv =>
			{
				this.levelText.text = this.levelFormat + lv;
			});
		}
	}
}

/*
 * Fills the confirmation popup shown before a strengthen. It sizes itself from the caller's
 * contentSize, sets the confirm text and a common warning formatted with the character type name,
 * and lists optional warnings. Optional warnings fill the text slots in order, unused slots are
 * hidden, and the warning root's height becomes 65 per warning, so 3 warnings give 195. With no
 * warnings the root is hidden and nothing further changes.
 */
namespace Product.View.Parts
{
	using Product.DM;
	using Product.View.Model;
	using Product.UI.Component;
	using UnityEngine;

	/// <summary>
	/// ユニット強化実行前の確認UIパーツ
	/// </summary>
	public class UnitStrengthenConfirmParts : MonoBehaviour
	{
		/// <summary>オプション注意文一要素の高さ</summary>
		private const float OptionalWarningAreaSingleHeight = 65.0f;

		/// <summary>確認文</summary>
		[SerializeField]
		private BasicText confirmText;
		/// <summary>常時表示の注意文</summary>
		[SerializeField]
		private BasicText commonWaringText;
		/// <summary>オプション注意文</summary>
		[SerializeField]
		private BasicText[] optionalWarningTexts;

		/// <summary>オプション注意文のルート要素</summary>
		[SerializeField]
		private GameObject optionalWarningRoot;

		/// <summary>限界突破実行か</summary>
		private bool isLimitBreak;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="contentSize">コンテンツサイズ</param>
		/// <param name="confirmInfo">確認情報</param>
		public void Initialize(Vector2 contentSize, IStrengthenConfirmInfo confirmInfo)
		{
			// RectTransform.sizeDeltaが自動的に初期化されるのを防ぐために、呼び出し元からコンテンツのサイズを取る
			var rt = this.transform as RectTransform;
			rt.sizeDelta = contentSize;

			this.confirmText.text = confirmInfo.ConfirmText;
			this.commonWaringText.text = string.Format(Localizer.Localize("UI_DES_STRENGTHENING_ATTENTION_FORMAT"), confirmInfo.CharacterTypeName);

			// A null warning array counts as no warnings.
			var warningCount = confirmInfo.WarningTexts == null ? 0 : confirmInfo.WarningTexts.Length;
			var isExistingOption = warningCount > 0;
			this.optionalWarningRoot.SetActive(isExistingOption);
			if (!isExistingOption)
			{
				return;
			}

			for (int i = 0; i < this.optionalWarningTexts.Length; i++)
			{
				var isActive = i < warningCount;
				this.optionalWarningTexts[i].gameObject.SetActive(isActive);
				if (!isActive)
				{
					continue;
				}

				this.optionalWarningTexts[i].text = confirmInfo.WarningTexts[i];
			}

			var optionalRt = this.optionalWarningRoot.transform as RectTransform;

			var optionalAreaSize = optionalRt.sizeDelta;
			// The height follows the warning count, not the number of slots actually shown.
			optionalAreaSize.y = OptionalWarningAreaSingleHeight * warningCount;
			optionalRt.sizeDelta = optionalAreaSize;
		}
	}
}

using Product.UI.Component;
using System;
using UnityEngine;
using Product;

namespace Product.View.Parts
{
	/// <summary>
	/// [SummaryAdd]	利用規約同意するかしないかのパーツ
	/// [CreateDate]	2017/07/04
	/// [History] 初期作成
	/// </summary>
	public class TermsOfUseParts : MonoBehaviour
	{
		[SerializeField]
		private BasicText descriptionText;   // 文章のText
		[SerializeField]
		private BasicButton showTermOfUseButton;   // 利用規約を確認するボタン
		private Action onClickTermOfUse;     // 利用規約を確認するを押下した時のイベント

		// The editor wired the show-terms button to OnClickShowTermOfUse.
		void Awake() { showTermOfUseButton.ClickHandler.AddListener(OnClickShowTermOfUse); }

		/// <summary>
		/// 文章の可変に合わせたいのでゲッタのみ
		/// 文章の高さ
		/// + 上下のOffset足して
		/// + ボタンの高さ
		/// </summary>
		public float Height
		{
			get
			{
				// The height is the text height plus the 80 and 40 offsets plus the 56 button. For
				// example, text 200 high gives 376.
				return this.descriptionText.preferredHeight + 80f + 40f + 56f;
			}
		}

		#region Public API

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="onClickTermOfUse">利用規約を確認するを押下した時のイベント</param>
		public void Initialize(Action onClickTermOfUse)
		{
			this.onClickTermOfUse = onClickTermOfUse;
			var rectTransform = this.transform as RectTransform;
			// The height is applied once here, so text that changes later is not reflected until
			// Initialize runs again.
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, this.Height);
		}

		/// <summary>
		/// 利用規約を確認するボタンを押下
		/// </summary>
		public void OnClickShowTermOfUse()
		{
			this.onClickTermOfUse.SafeInvoke();
		}
		#endregion
	}
}

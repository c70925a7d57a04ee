using UnityEngine;

namespace Product.UI.Component
{
	/// <summary>
	/// 画像変化ボタン。
	/// ButtonTransitionが不要な場合に
	/// </summary>
	[DisallowMultipleComponent]
	public class ToggleImageButton : BasicButton
	{
		/// <summary>
		/// 通常時の画像
		/// </summary>
		[SerializeField]
		GameObject normalImage;

		[SerializeField]
		GameObject grayImage;
		
		/// <summary>
		/// Shows the gray state by swapping child objects. It does not call the base method, so the
		/// GraphicColorGroup tint is never changed here.
		/// </summary>
		protected override void UpdateView ()
		{
			if (normalImage != null) {
				normalImage.SetActive(!isGray);
			}
			if (grayImage != null) {
				grayImage.SetActive(isGray);
			}
		}
	}
}

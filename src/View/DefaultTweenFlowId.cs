namespace Product.View
{
	/// <summary>
	/// 画面の演出で使うトゥイーンのID（GoTweenConfig.setId に渡す）
	/// </summary>
	public enum DefaultTweenFlowId
	{
		/// <summary>画面表示の制御（開閉・ゲージ・点滅などの演出）</summary>
		ViewControl = 1,
	}
}

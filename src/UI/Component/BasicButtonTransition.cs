/*
 * Animates the button's scale with tweens: Down tweens toward scaleTo, Up tweens back to
 * scaleFrom, each over duration with easeType. Both configs are built once in Awake, so inspector
 * values changed later have no effect. Only one tween runs at a time, and a new press destroys the
 * previous one.
 */
using UnityEngine;

namespace Product.UI.Component
{
	/// <summary>
	/// 基本ボタンアニメーション。
	/// </summary>
	[DisallowMultipleComponent]
	public class BasicButtonTransition : BaseButtonTransition
	{
		[SerializeField]
		float duration = 0.5f;

		[SerializeField]
		Vector3 scaleFrom = Vector3.one;

		[SerializeField]
		Vector3 scaleTo = new Vector3(0.9f, 0.9f, 1.0f);

		[SerializeField]
		GoEaseType easeType = GoEaseType.QuartOut;

		AbstractGoTween currentTween;

		GoTweenConfig enterConfig;
		GoTweenConfig exitConfig;

		#region インスタンシエイト

		void Awake ()
		{
			InitializeTween();
		}

		void OnDisable ()
		{
			StopIfNeed();
			// Snaps back to the resting scale so that a button disabled mid-press does not stay
			// shrunk.
			transform.localScale = scaleFrom;
		}

		#endregion

		public override void Down ()
		{
			StopIfNeed();
			// The new tween starts from the current scale, so a quick release reverses from
			// wherever the press tween reached.
			currentTween = new GoTween(transform, duration, enterConfig);
			Go.addTween(currentTween);
		}

		public override void Up ()
		{
			StopIfNeed();
			currentTween = new GoTween(transform, duration, exitConfig);
			Go.addTween(currentTween);
		}
		
		#region 初期化

		/// <summary>
		/// ScaleToを実行するためのTweenの初期設定をする
		/// </summary>
		void InitializeTween ()
		{
			var property = new ScaleTweenProperty(scaleTo); // ボタンを押されたときのアニメーション
			enterConfig = new GoTweenConfig();
			enterConfig.addTweenProperty(property);
			enterConfig.setEaseType(easeType);
			enterConfig.id = 1;
		
			var property2 = new ScaleTweenProperty(scaleFrom); // ボタンを押されたアニメーションから元に戻るアニメーション
			exitConfig = new GoTweenConfig();
			exitConfig.addTweenProperty(property2);
			exitConfig.setEaseType(easeType);
			exitConfig.id = 1;
		}
		
		#endregion
		
		/// <summary>
		/// 停止処理
		/// </summary>
		void StopIfNeed ()
		{
			if (currentTween == null) {
				return;
			}
			
			currentTween.destroy();
			currentTween = null;
		}
		
	}
}

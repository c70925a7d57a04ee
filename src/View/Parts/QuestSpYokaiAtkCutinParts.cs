/*
 * Plays a full-screen cut-in for a special yokai attack. Create adds the parts under the popup
 * root, moves the art and title off screen, loads the texture and picks a voice path. It then
 * starts the intro and registers Complete with ScreenManager.InterceptOnce in exclusive group _2,
 * so an intercept can end the cut-in early. When the intro flow completes, StartHideAnimation
 * plays the voice and builds a second flow that waits 3 seconds and fades out. Complete stops the
 * tween, returns the object to the pool and runs onEnd once. Update scrolls the background pattern
 * and, after the intro, drifts the yokai image right and its silhouette left.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.UI.Exclusive;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// cutinパーツ
	/// </summary>
	public class QuestSpYokaiAtkCutinParts : MonoBehaviour
	{
		/// <summary>根</summary>
		[SerializeField]
		private CanvasGroup root = null;
		/// <summary>背景模様</summary>
		[SerializeField]
		private RawImage bgPatternImg = null;
		/// <summary>妖怪の根</summary>
		[SerializeField]
		private RectTransform yokaiRoot = null;
		/// <summary>妖怪イメージ</summary>
		[SerializeField]
		private RawImage yokaiImg = null;
		/// <summary>妖怪イメージ(シルエット)</summary>
		[SerializeField]
		private RawImage yokaiSilhouette = null;
		/// <summary>タイトルの根</summary>
		[SerializeField]
		private RectTransform titleTransform = null;
		/// <summary>技名</summary>
		[SerializeField]
		private BasicText skillName = null;

		/// <summary>tween</summary>
		private GoTweenFlow tween = null;
		/// <summary>cutin演出終了</summary>
		private bool isCutinEnd = false;
		/// <summary>必殺技ボイスパス</summary>
		private string spYokaiAttackVoice = null;

		/// <summary>終了時アクション</summary>
		private Action onEnd = null;

		/// <summary>生成</summary>
		public static QuestSpYokaiAtkCutinParts Create(SpecialYokaiAttackInfo spYokaiAtkInfo, Action endCallback)
		{
			var instance = ScreenManager.AddParts<QuestSpYokaiAtkCutinParts>(ScreenRoot.Popup, "Parts/QuestSpYokaiAtkCutinParts", ScreenManager.CurrentScreen.CacheKey);
			// Play overwrites this at once with its own wrapper. The wrapper releases the
			// intercept and then calls endCallback, and it is the one that Complete runs.
			instance.onEnd = endCallback;
			instance.InitializeView(spYokaiAtkInfo);
			instance.Play(() =>
			{
				//※何故か、↓の処理をPlayのコールバック時に実行すると、
				//　次の画面アニメと干渉して、止まっているように見えるので、ここでやる。
				ScreenManager.ReleaseInterceptOnce();
				endCallback.SafeInvoke();
			});

			// Registered after Play has started. Whether Complete comes from this intercept or
			// from the fade-out, it runs the same wrapper.
			ScreenManager.InterceptOnce(instance.Complete, ExclusiveGroup._2);

			return instance;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="spYokaiAtkInfo">Sp yokai atk info.</param>
		private void InitializeView(SpecialYokaiAttackInfo spYokaiAtkInfo)
		{
			//画面外に配置しておく
			var screenRect = (transform as RectTransform).rect;
			var screenWidth = screenRect.width;
			// Example: a width of 1000 puts the yokai root at x = −1500, left of the screen. The
			// title goes to 1010 and the skill name to 1000, right of the screen.
			yokaiRoot.anchoredPosition = new Vector2(-screenWidth - screenWidth * 0.5f, yokaiRoot.anchoredPosition.y);
			yokaiImg.rectTransform.anchoredPosition = new Vector2(0f, yokaiImg.rectTransform.anchoredPosition.y);
			titleTransform.anchoredPosition = new Vector2(10f + screenWidth, titleTransform.anchoredPosition.y);
			skillName.rectTransform.anchoredPosition = new Vector2(screenWidth, skillName.rectTransform.anchoredPosition.y);

			var yokaiTexture = ResourceManager.GetSync<Texture>(spYokaiAtkInfo.YokaiAssetPath, ScreenManager.CurrentScreen.CacheKey);
			yokaiImg.texture = yokaiTexture;
			yokaiSilhouette.texture = yokaiTexture;
			skillName.text = spYokaiAtkInfo.Name;

			// A null or empty path means no voice is played in StartHideAnimation.
			spYokaiAttackVoice = spYokaiAtkInfo.DecideSkillVoicePath();
		}

		/// <summary>
		/// cutinアニメ開始
		/// </summary>
		/// <param name="endCallback">終了時コールバック</param>
		private void Play(Action endCallback)
		{
			onEnd = endCallback;
			// Kept false so Update does not drift the images until the intro flow has finished.
			isCutinEnd = false;
			tween = new GoTweenFlow(new GoTweenCollectionConfig()
				.onBegin(_ => { SoundManager.PlaySe(ViewConst.GetAssetBundlePath("quest_sound", "se_quest_009"), ScreenManager.CurrentScreen.CacheKey, false); })
				.onComplete(_ => { StartHideAnimation(); })
				.setId(1)
			);
			// Timeline: fade in from 0 to 0.15 seconds. At 0.25 seconds the title moves to x = 10,
			// the name to 0 and the yokai root to 120, each over 0.2 seconds, so the intro ends at
			// about 0.45 seconds.
			tween.insert(0f, root.FadeTo(1f, 0.15f));
			tween.insert(0.25f, titleTransform.AnchoredMoveTo(new Vector2(10f, titleTransform.anchoredPosition.y), 0.2f, 0f, GoEaseType.ExpoIn));
			tween.insert(0.25f, skillName.rectTransform.AnchoredMoveTo(Vector2.zero, 0.2f, 0f, GoEaseType.ExpoIn));
			tween.insert(0.25f, yokaiRoot.AnchoredMoveTo(new Vector2(120f, yokaiRoot.anchoredPosition.y), 0.2f, 0f, GoEaseType.ExpoIn));

			tween.play();
		}

		/// <summary>
		/// 隠れるアニメ開始
		/// </summary>
		private void StartHideAnimation()
		{
			// Enables the left and right drift in Update.
			isCutinEnd = true;
			if (tween != null)
			{
				// The intro flow is completed and destroyed before the field is replaced by the
				// fade-out flow.
				tween.complete();
				tween.destroy();
			}

			if (!string.IsNullOrEmpty(spYokaiAttackVoice))
			{
				SoundManager.PlayVoice(spYokaiAttackVoice, ScreenManager.CurrentScreen.CacheKey);
			}

			tween = new GoTweenFlow(new GoTweenCollectionConfig().onComplete(_ => { Complete(); }).setId(1));
			// Inserted at 3 seconds, so the cut-in holds for about 3 seconds before a 0.15-second
			// fade to alpha 0.
			tween.insert(3f, root.FadeTo(0f, 0.15f));
			tween.play();
		}

		/// <summary>
		/// 終了
		/// </summary>
		private void Complete()
		{
			// Complete can arrive through the intercept while either flow is still running, so any
			// live tween is stopped first.
			if (tween != null)
			{
				tween.complete();
				tween.destroy();
			}

			tween = null;
			ResourceManager.ReturnRecyclePool(gameObject);

			// onEnd is cleared after it runs, so a second Complete call does not repeat the end
			// callback.
			onEnd.SafeInvoke();
			onEnd = null;
		}

		private void Update()
		{
			var uvRext = bgPatternImg.uvRect;
			// The scroll is per frame and not scaled by time. At 0.00025 per frame, y passes 1 and
			// wraps to 0 after about 4000 frames.
			uvRext.y += 0.00025f;
			if (uvRext.y > 1f)
			{
				uvRext.y = 0f;
			}
			bgPatternImg.uvRect = uvRext;

			//cutinが終わったら左右に画像を動かす
			if (isCutinEnd)
			{
				// The drift is per frame, so its speed depends on the frame rate. The image moves
				// twice as fast as the silhouette and in the opposite direction.
				yokaiImg.transform.localPosition += new Vector3(0.1f, 0f, 0f);
				yokaiSilhouette.transform.localPosition -= new Vector3(0.05f, 0f, 0f);
			}
		}
	}
}

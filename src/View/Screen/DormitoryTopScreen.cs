/*
 * Shows the dormitory top screen. Its Preloader loads the common sound and UI bundles, the
 * dormitory UI bundle and the blurred background. While the DormitoryTop tutorial is uncleared it
 * also loads that tutorial's assets, and it builds the DormitoryModel that Initialize later reads
 * through Preload. On pre-activation the screen sets the background, shows the fever marker and a
 * pulsing text colour when DormitoryModel.IsFever is set, and fills in the pat count. On
 * activation it plays the tutorial if needed. The two buttons push the student or yokai room list
 * screens with loading, and the fever tween is torn down before the screen goes inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Parts;
using Product.View.Model;
using Product.View.Scene;
using Product.DM;

namespace Product.View.Screen
{
	/// <summary>
	/// 寮荘見・みんなのへやトップ
	/// </summary>
	public class DormitoryTopScreen : BaseScreen
	{
		public class Preloader : IPreload
		{
			private int total;
			private int count;

			public Preloader()
			{
				Model = new DormitoryModel();
			}

			/// <summary>
			/// Done turns true only when the finished loads have raised count to total. Because
			/// total also grows by the tutorial path count, each of those paths must report back
			/// once.
			/// </summary>
			public bool Done { get { return total == count; } }
			public DormitoryModel Model { get; private set; }
			
			public void Load()
			{
				// The four fixed loads below are counted here up front, and count is reset so Load
				// can run again on the same Preloader.
				total = 4;
				count = 0;

				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync("ui_dormitory", ResourceCacheKey.Dormitory, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ResourceCacheKey.Dormitory, delegate(string path) {
					++count;
				});

				// Tutorial assets are fetched only while the tutorial is uncleared, which matches
				// the check in PlayEasyTutorialIfNeed.
				if(!Model.IsClearEasyTutorial(EasyTutorialType.DormitoryTop))
				{
					var paths = Model.GetEasyTutorialAssetPaths(EasyTutorialType.DormitoryTop);
					total += paths.Length;

					ResourceManager.LoadAsync(paths, ResourceCacheKey.Dormitory, delegate(string path) {
						++count;
					});
				}
			}
		}

		[SerializeField] private GameObject careFeverObj;
		[SerializeField] private BasicText feverText;
		[SerializeField] private BasicText patRemainCount;
		[SerializeField] private BasicButton studentButton, yokaiButton;

		void Awake()
		{
			// The editor wired each button to its handler.
			studentButton.ClickHandler.AddListener(OnStudentButton); yokaiButton.ClickHandler.AddListener(OnYokaiButton);
		}

		private DormitoryModel model;
		private AbstractGoTween feverTween;

		public override void OnPreactive()
		{
			base.OnPreactive();
			Initialize();
		}

		public override void OnActive()
		{
			base.OnActive();
			PlayEasyTutorialIfNeed();
		}

		public override void OnPredisactive()
		{
			base.OnPredisactive();
			ClearTween();
		}

		//============================================================
		#region OnClick

		/// <summary>
		/// ようかんへやボタンが押された時
		/// </summary>
		public void OnYokaiButton()
		{
			var param = new YokaiRoomListScreen.Preloader(false);
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, param, "Screen/YokaiRoomListScreen", ResourceCacheKey.Dormitory);
		}

		/// <summary>
		/// Studentへやボタンが押された時
		/// </summary>
		public void OnStudentButton()
		{
			var param = new DormitoryRoomListScreen.Preloader(false);
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, param, "Screen/DormitoryRoomListScreen", ResourceCacheKey.Dormitory);
		}

		#endregion OnClick

		//============================================================
		#region View

		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize()
		{
			// Preload must be this screen's own Preloader, and the model it built during loading
			// is reused rather than a new one being made.
			model = (Preload as Preloader).Model;

			ScreenManager.AddBackground("bg001|bg_blur", CacheKey);

			// Clearing first stops a repeated activation from leaving an older looping tween
			// running beside the new one.
			ClearTween();

			careFeverObj.SetActive(DormitoryModel.IsFever);
			if(DormitoryModel.IsFever) CreateFeverTween();

			patRemainCount.text = model.PatCountText;
		}

		#endregion View

		//============================================================
		#region Easy Tutorial

		private void PlayEasyTutorialIfNeed()
		{
			if(model.IsClearEasyTutorial(EasyTutorialType.DormitoryTop))
			{
				return;
			}

			// When the tutorial closes, the loading indicator stays up until EasyTutorialClear
			// reports back and HideLoadingIndicator runs.
			EasyTutorialParts.Create(model.GetEasyTutorial(EasyTutorialType.DormitoryTop), delegate() {
				ScreenManager.ShowLoadingIndicator(true);
				model.EasyTutorialClear(EasyTutorialType.DormitoryTop, ScreenManager.HideLoadingIndicator);
			});
		}

		#endregion Easy Tutorial

		//============================================================
		#region Tween

		/// <summary>
		/// フィーヴァー中の文字色はにょこ～んTween生成
		/// </summary>
		private void CreateFeverTween()
		{
			var easeFunc = GoTweenUtils.easeFunctionForType(GoEaseType.Linear);

			// des:TweenChainの設定
			var chainConfig = new GoTweenCollectionConfig()
				.setId(1)				// des:タグをつける
				.setIterations(-1, GoLoopType.PingPong)	// des:ループ回数 & ループタイプ
			;

			var effectConfig = new GoTweenConfig()
				.onBegin(delegate(AbstractGoTween tw) {
					feverText.EffectColor = ViewConst.DormitoryAnimation.FeverStrokeStartColor;
				})
				.onUpdate(delegate(AbstractGoTween tw) {
					// The cycle index from elapsed time divided by duration sets the direction.
					// With linear easing and a 0.7 s duration, an elapsed time of 0.35 gives cycle
					// 0 and t = 0.5, halfway from the start to the end stroke colour. Odd cycles
					// use 1 minus the eased value instead.
					var t = ((int)(tw.totalElapsedTime / tw.duration) % 2 == 0) ? easeFunc(tw.totalElapsedTime % tw.duration, 0.0f, 1.0f, tw.duration) : 1.0f - easeFunc(tw.totalElapsedTime % tw.duration, 0.0f, 1.0f, tw.duration * 0.6f);
					feverText.EffectColor = Color.Lerp(ViewConst.DormitoryAnimation.FeverStrokeStartColor, ViewConst.DormitoryAnimation.FeverStrokeEndColor, t);
				})
			;

			// The chain holds one 0.7 s tween on feverText and is stored in feverTween so that
			// ClearTween can stop it.
			feverTween = new GoTweenChain(chainConfig)
				.append(new GoTween(feverText, 0.7f, effectConfig))
				.appendDelay(0.0f)
			;
			feverTween.play();
		}

		/// <summary>
		/// Tween破棄
		/// </summary>
		private void ClearTween()
		{
			if(feverTween != null)
			{
				// The tween is completed before it is destroyed, and the field is set to null so
				// later calls skip it.
				feverTween.CompleteImmediate();
				feverTween.SafeDestroy();
				feverTween = null;
			}
		}

		#endregion Tween
	}
}

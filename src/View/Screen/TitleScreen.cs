/*
 * Runs the title screen. A preloader requests the shared assets and the start voice, then
 * OnPreactive resets the view and OnActive fades a white cover out, after which the menu buttons
 * appear and the tap prompt blinks. A tap logs in through TitleModel, with a confirmation popup
 * first when no account exists. It then waits for the start voice to end under an input lock and
 * moves to the tutorial, loading or home scene. The single tween field holds whichever animation
 * is running, and ResetTweens tears it down between phases. A confirmed cache clear restarts the
 * game and sets a flag that OnDisactive uses to drop all bundles.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Screen
{
	public class TitleScreen : BaseScreen, UnityEngine.EventSystems.IPointerClickHandler
	{
		// A tap anywhere on the title starts the game.
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { this.Click2Start(); }

		[SerializeField]
		private Image whiteBg;
		[SerializeField]
		private Product.UI.Component.BasicText version;
		[SerializeField]
		private Product.UI.Component.BasicText tap2Start;
		[SerializeField]
		private GameObject buttons;
		[SerializeField]
		private Product.UI.Component.BasicButton cacheClearButton, settingsButton, contactButton, dataTransferButton;

		// The editor wired the cache clear, settings, contact and data transfer buttons to CacheClear, Settings, Contact and DataTransfer.
		void Awake()
		{
			cacheClearButton.ClickHandler.AddListener(CacheClear); settingsButton.ClickHandler.AddListener(Settings);
			contactButton.ClickHandler.AddListener(Contact); dataTransferButton.ClickHandler.AddListener(DataTransfer);
		}

		/// <summary>
		/// Preloader for the title. The constructor creates the TitleModel so that Load can read
		/// its start voice path, and the screen later takes the same model back in OnPreactive.
		/// Done compares the callback counter with the fixed total of ten, one for each load
		/// request below.
		/// </summary>
		public class Preload : IPreload
		{
			#region IPreload members
			private int total;
			private int count;
			public bool Done { get { return this.total == this.count; } }
			#endregion

			public Preload()
			{
				this.Model = new Product.View.Model.TitleModel();
			}

			public Product.View.Model.TitleModel Model { get; private set; }

			public void Load()
			{
				this.total = 10; //Load中で非同期Loadする事は無い為、分かっている数を指定
				this.count = 0;

				ResourceManager.LoadAsync("Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common, (path) => this.count++);
				ResourceManager.LoadAsync("Common/PopupParts/PopupContentBaseParts", ResourceCacheKey.Common, (path) => this.count++);
				ResourceManager.LoadAsync("Common/PopupParts/SimplePopupParts", ResourceCacheKey.Common, (path) => this.count++);

				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, (path) => this.count++);
				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, (path) => this.count++);
				ResourceManager.LoadAsync("ui_menu", ResourceCacheKey.Common, (path) => this.count++);
				ResourceManager.LoadAsync<GameObject>("anim_loading|LoadingAnimation", ResourceCacheKey.Common, (path) => this.count++);
				ResourceManager.LoadAsync<Texture2D>("bg001|title", ResourceCacheKey.Title, (path) => this.count++);

				ResourceManager.LoadAsync<GameObject>("anim_tap_effect|TapEffect", ResourceCacheKey.Common, (path) => this.count++);

				// StartGame plays this same voice path through the Title cache key.
				ResourceManager.LoadAsync(this.Model.StartVoicePath, ResourceCacheKey.Title, (path) => this.count++);

			}
		}

		#region アニメーション関連

		/// <summary>
		/// Holds the intro fade flow until AnimEnd replaces it with the tap prompt blink, and is
		/// null when nothing is running.
		/// </summary>
		private AbstractGoTween tween = null;

		#endregion

		private Product.View.Model.TitleModel model;
		/// <summary>
		/// Set when StartGame runs and cleared only by Initialize, so Click2Start ignores further
		/// taps while login and the scene change are under way.
		/// </summary>
		private bool isStart;
		/// <summary>
		/// Set by a confirmed cache clear; OnDisactive removes all bundles only when it is true.
		/// </summary>
		private bool isCacheClear;



		public override void OnPreactive()
		{
			base.OnPreactive();
			// The cast expects the screen to be opened with a TitleScreen.Preload, and the screen
			// shares that preloader's model.
			this.model = (base.Preload as TitleScreen.Preload).Model;

			this.Initialize();
		}

		public override void OnActive()
		{
			base.OnActive();

			this.AnimStart();
		}

		public override void OnDisactive()
		{
			base.OnDisactive();

			// The running tween is stopped before the screen goes away; bundles are dropped
			// afterwards only for a confirmed cache clear.
			this.ResetTweens();

			if(this.isCacheClear) {
				ResourceManager.RemoveAllBundle();
			}

		}

		#region ボタンイベント

		public void Click2Start()
		{
			if (this.isStart) {
				return;
			}

			// An existing account logs in at once. Otherwise the player first confirms the first
			// download, and StartGame runs only from the OK button.
			if (this.model.IsCreatedAccount) {
				this.StartGame();
			} else {
				this.OpenOkCancelPopup(
					"UI_TITLE_FIRST_DOWNLOADING",
					"UI_DES_FIRST_DOWNLOADING",
					StartGame
				);
			}
		}

		public void CacheClear()
		{
			OpenOkCancelPopup(
				"UI_TITLE_CACHECLEAR", "UI_DES_CACHECLEAR",
				() => {
					// The flag is set before the restart because OnDisactive reads it to decide
					// whether to remove all bundles.
					this.isCacheClear = true;

					//キャッシュ削除処理
					SceneManager.RestartGame();
				}
			);
		}

		public void Settings()
		{
			// The option content edits a menu info value and writes each change back into the
			// model through the callback.
			Product.View.Parts.PopupBaseParts.Create(
				ScreenRoot.Popup, Product.View.Parts.CommonPopupAttr.ShowCloseButton,
				new Product.View.Parts.StoryMenuOptionContent(this.model.MenuInfo, menuInfo => this.model.MenuInfo = menuInfo)
			);
		}

		public void Contact()
		{
			// Both sub-screens open on the content root behind a loading step and are loaded under
			// the current screen's cache key.
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, new SupportScreen.Preloader(true), "Screen/SupportScreen", ScreenManager.CurrentScreen.CacheKey);
		}

		public void DataTransfer()
		{
			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, new DeviceLinkScreen.Preloader(false), "Screen/DeviceLinkScreen", ScreenManager.CurrentScreen.CacheKey);
		}

		#endregion

		/**
		 * 初期化.
		 */
		private void Initialize()
		{

			//タップエフェクト初期化
			ScreenManager.InitializeTapEffect();

			//バージョン情報
			this.version.text = this.model.Version;

			//背景
			ScreenManager.AddBackground("bg001|title", this.CacheKey);

			// The opaque white cover starts visible and the buttons start hidden; AnimStart fades
			// the cover out and AnimEnd swaps them.
			this.whiteBg.color = new Color(1, 1, 1, 1);
			this.whiteBg.gameObject.SetActive(true);
			this.buttons.SetActive(false);

			// The prompt starts fully transparent, and the blink started in AnimEnd brings it in.
			var col = this.tap2Start.color;
			col.a = 0;
			this.tap2Start.color = col;

			this.isStart = false;
			this.isCacheClear = false;
		}

		/**
		 * アニメーション開始.
		 */
		private void AnimStart()
		{

			//BGM
			SoundManager.PlayBgm("common_sound|bgm_common_title_001", this.CacheKey);

			// A one-iteration flow whose iteration end calls AnimEnd, so the buttons and the
			// blinking prompt appear only after the white cover has faded from alpha 1 to 0.
			this.tween = new GoTweenFlow(
				new GoTweenCollectionConfig() { id = 1 }.setIterations(1).onIterationEnd(
					(tw) => this.AnimEnd()
				)
			);

			(this.tween as GoTweenFlow).insert(0,
				this.whiteBg.FadeFromTo(1, 0, 1)
			);

			this.tween.play();
		}

		/**
		 * アニメーション終了時処理.
		 */
		private void AnimEnd()
		{
			//アニメ完了したので物を消す
			this.ResetTweens();

			// The finished flow is cleared first so that the single tween field is free for the
			// blink.
			this.buttons.SetActive(true);
			this.whiteBg.gameObject.SetActive(false);

			this.tween = this.tap2Start.Blink(0, 1f, 1, 0, GoEaseType.Linear);
			this.tween.play();

			// The blink is both played and registered with Go; ResetTweens later completes and
			// destroys it.
			Go.addTween(tween);
		}

		private void ResetTweens()
		{
			// Does nothing when no tween is running, so OnDisactive and the start coroutine can
			// call it in any phase.
			if (this.tween != null) {
				this.tween.complete(); //完了させてメモリを解放しないと、再ロード時にMissingReference発生
				this.tween.destroy();
				this.tween = null;
			}
		}

		private void StartGame()
		{
			// Set before login starts so that a second tap cannot start another login.
			this.isStart = true;

			SoundManager.PlayVoice(this.model.StartVoicePath, this.CacheKey);

			ScreenManager.ShowLoadingIndicator(true);
			// The coroutine starts only from the login callback, so the scene change waits for
			// both the login and the start voice.
			this.model.Login(
				() => {
					ScreenManager.HideLoadingIndicator();

					StartCoroutine(this.WaitVoiceEndAndMoveScene());
				}
			);
		}

		private System.Collections.IEnumerator WaitVoiceEndAndMoveScene()
		{
			//非同期ローディングが終了しきるまで操作を無効化する
			var lockScreen = new Product.UI.Exclusive.ExclusiveInfo(this);
			// A forced lock on exclusive group _1 stays in place until Unlock, which runs after
			// the scene change call.
			lockScreen.LockTime = 0f;
			lockScreen.TargetGroup = Product.UI.Exclusive.ExclusiveGroup._1;
			lockScreen.LockForce();

			//Tap2Startを消して、音声が終わるのを待ち、シーン遷移
			this.ResetTweens();

			this.tap2Start.gameObject.SetActive(false);

			// Polls once per frame until the start voice stops.
			while(SoundManager.IsPlayingVoice) {
				yield return null;
			}

			// Example: a tutorial player who needs bundles goes to Loading through
			// MoveTutorialScene, and a regular player with no bundle download goes to Home.
			if(this.model.IsInTutorial){
				this.MoveTutorialScene();

			} else{
				if (this.model.IsNeedDownloadBundle) {
					SceneManager.MoveScene(SceneName.Loading, null);

				}else{
					SceneManager.MoveScene(SceneName.Home, null);
				}
			}

			lockScreen.Unlock();
		}

		private void MoveTutorialScene()
		{
			if(this.model.IsNeedDownloadBundle){
				SceneManager.MoveScene(SceneName.Loading, null);
				return;
			}

			// チュートリアル再開時勝手に遷移しないように。
			this.MoveNextSceneInTutorial();
		}

		/**
		 * OK/CANCELダイアログを開く。
		 */
		private void OpenOkCancelPopup(string title, string message, System.Action onOkCallback)
		{
			// OK only records the click. onOkCallback runs from onClosedCallback after the popup
			// has closed, and cancelling leaves the flag false so nothing runs.
			bool isClickOk = false;
			var content = new Product.View.Parts.SimplePopupContent(
				title, message,
				Product.View.Parts.PopupContentColor.Red,
				Product.View.Parts.PopupContentButton.Negative, "UI_BUTTON_CANCEL", Product.UI.Component.ButtonSoundType.Cancel, null,
				Product.View.Parts.PopupContentButton.Positive, "UI_BUTTON_OK", Product.UI.Component.ButtonSoundType.Ok, () => { isClickOk = true; },
				isUseCustomFont: true, isRichText: true,
				onClosedCallback: () => {
					if (isClickOk) {
						onOkCallback.SafeInvoke();
					}
				}
			);
			Product.View.Parts.PopupBaseParts.CreateSimple(ScreenRoot.Popup, Product.View.Parts.CommonPopupAttr.None, content);
		}
	}
}

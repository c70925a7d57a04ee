/*
 * Plays a section banner for the quest start, a wave start, a game clear or a game over as a
 * popup. Create or CreateWave adds the part, resets it and calls Play, which stores the type and
 * callback and fades the root in. When the fade-in ends, the section animation starts, Update
 * begins advancing it, and a jingle is queued one second later. When the animation ends, start and
 * wave banners fade out by themselves, game clear only fires the callback, and game over waits for
 * a tap. Fading out fires the callback, then disposes the effect.
 */
using Product.UI.Component;
using Product.UI.Effect;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts {

	public class QuestSectionStartEffectParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler {

		/// <summary>
		/// Only game over waits for a tap; every other type ends by itself in Update.
		/// </summary>
		private bool isNeedTapToEnd {
			get {
				return (this.sectionType == QuestSectionType.GameOver);
			}
		}
		/// <summary>
		/// Backdrop dim level: none for a wave banner, 0.3 for game clear, and 0.5 for start, game
		/// over or any other type.
		/// </summary>
		private float BackgroundAlpha {
			get {
				return this.sectionType == QuestSectionType.WaveStart ? 0.0f
					: this.sectionType == QuestSectionType.GameClear ? 0.3f
					: 0.5f;
			}
		}
		/// <summary>
		/// Start and wave banners get an empty path; Hide passes the same value to StopSe.
		/// </summary>
		private string JingleSePath {
			get {
				return this.sectionType == QuestSectionType.GameClear ? "quest_sound|jingle_quest_001"
					: this.sectionType == QuestSectionType.GameOver ? "quest_sound|jingle_quest_002"
					: string.Empty;
			}
		}

		[SerializeField]
		private CanvasGroup root;
		[SerializeField]
		private Image background;

		[SerializeField]
		private Transform effectRoot;

		private QuestSectionType sectionType;
		private System.Action endCallback;
		private AnimationEffect effect;
		/// <summary>
		/// Set only when the fade-in completes, so Update and OnClick ignore the effect until it
		/// has been started.
		/// </summary>
		private bool isPlay;
		/// <summary>
		/// Guards Hide so a second tap or a later frame cannot start another fade-out or fire the
		/// callback twice.
		/// </summary>
		private bool isHidden;

		private void Update() {

			if( isPlay == false ||
				this.effect==null ) {
				return;
			}

			this.effect.Update();

			// Tap-to-end types stay on the finished animation until OnClick.
			if( this.effect.IsEnd == false
				|| this.isNeedTapToEnd == true ) {
				return;
			}

			if( this.sectionType == QuestSectionType.WaveStart
				|| this.sectionType == QuestSectionType.Start ) {
				// ウェーブ表示ならオートで消える
				this.Hide();
			} else {
				// Game clear leaves the banner on screen; clearing the callback after one call
				// keeps later frames from calling it again.
				this.endCallback.SafeInvoke();
				this.endCallback = null;
			}
		}

		// The editor wired a tap on the banner to OnClick.
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnClick(); }

		public void OnClick() {
			if( this.isNeedTapToEnd == false ) {
				return;
			}
			// A tap during the fade-in is ignored because isPlay is still false.
			if( isPlay == false ||
				this.effect==null ) {
				return;
			}
			Hide();
		}

		public static QuestSectionStartEffectParts Create( QuestSectionType sectionType, System.Action endCallback ) {
			var parts = Create();
			parts.Initialize();
			parts.Play( sectionType, string.Empty, endCallback );
			return parts;
		}

		public static QuestSectionStartEffectParts CreateWave(string waveText, System.Action endCallback) {
			var parts = Create();
			parts.Initialize();
			parts.Play(QuestSectionType.WaveStart, waveText, endCallback);
			return parts;
		}

		public static QuestSectionStartEffectParts Create()
		{
			// Added under the popup root and tied to the current screen's cache key, the same key
			// its assets are loaded with.
			return ScreenManager.AddParts<QuestSectionStartEffectParts>(ScreenRoot.Popup, "Parts/QuestSectionStartEffectParts", ScreenManager.CurrentScreen.CacheKey );
		}

		public void Play(QuestSectionType sectionType, string waveText, System.Action endCallback ) {
			this.sectionType = sectionType;
			this.endCallback = endCallback;

			Show( waveText );
		}

		/// <summary>
		/// Must run before Play: it starts the part transparent and clears both flags, so Hide's
		/// guard does not block this run.
		/// </summary>
		private void Initialize() {
			root.alpha = 0;
			this.isPlay = false;
			this.isHidden = false;
		}

		private void Show(string waveText) {
			if (sectionType != QuestSectionType.Start &&
			    sectionType != QuestSectionType.WaveStart) {
				// Game clear and game over stop the BGM so only their jingle is heard.
				SoundManager.StopCurrentBgm();			
			}
			
			var col = this.background.color;
			col.a = BackgroundAlpha;
			this.background.color = col;
			// When the fade-in ends, the section type's enum name is passed to effect.Play, so
			// renaming a value changes what is requested.
			this.effect = new AnimationEffect( "anim_quest|Section", 
			                                  ScreenManager.CurrentScreen.CacheKey, 1, false);
			var tween = root.FadeTo(1,0.35f , GoEaseType.Linear, (tw) => {
				tw.destroy();
				
				//VFXの再生
				this.effect.Play(effectRoot, sectionType.ToString(), 0f);
				
				this.isPlay = true;
				if (string.IsNullOrEmpty(waveText) == false) {
					var text = this.effect.Target.GetComponentInChildren<BasicText>(true);
					text.text = waveText;
				}
				
				// SEの遅延再生
				var config = new GoTweenConfig().setId(1).setDelay(1f).onBegin((_) => {
					SoundManager.PlaySe(this.JingleSePath, ScreenManager.CurrentScreen.CacheKey, false);
				} );
				Go.to(this.root, 2f, config);
			});
			Go.addTween(tween);
		}

		private void Hide() {
			if (this.isHidden == true ) {
				return;
			}
			this.isHidden = true;

			// Stops the jingle in case the banner closes before it has finished.
			SoundManager.StopSe( JingleSePath , false );
			
			var tween = root.FadeTo(0,0.35f , GoEaseType.Linear, (tw) => {
				tw.destroy();
				
				this.endCallback.SafeInvoke();
				Clear();
			});
			Go.addTween(tween);
		}

		private void Clear() {
			if(this.effect != null) {
				this.effect.Dispose();
				this.effect = null;
			}
			
			root.alpha = 0;
			this.endCallback = null;
			// The effect is disposed first; the object is then handed back through
			// ResourceManager.ReturnRecyclePool instead of being destroyed.
			ResourceManager.ReturnRecyclePool(this.gameObject);
		}
	}
}

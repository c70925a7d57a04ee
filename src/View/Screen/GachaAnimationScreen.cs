/*
 * Runs the gacha book-opening animation between the draw and the result screen. The Preloader
 * fetches the gacha UI bundle, the animation prefabs, the backgrounds, a jingle and the art for
 * every acquired entry, and carries the back category, gacha id and result forward. On
 * pre-activation the screen starts the BGM, particles and a pulsing effect, and sets up the book
 * sprites plus a GachaBookAnimationParts. Selection opens only in OnActive and then only once.
 * Picking a book enlarges it and dims the screen, the mizuhiki animation then opens the book, and
 * when the book parts finish the same data goes on to GachaResultScreen.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Scene;
using Product.View.Parts;

namespace Product.View.Screen
{
	/// <summary>ガチャ：アニメ画面
	/// </summary>
	public class GachaAnimationScreen : BaseScreen
	{
		public class Preloader : IPreload
		{
			private int total;
			private int count;

			public Preloader(GachaCategory backCategory, int backGachaId, GachaExecuteInfo result)
			{
				BackCategory = backCategory;
				BackGachaId = backGachaId;
				Result = result;
			}

			public bool Done { get { return total == count; } }
			public GachaCategory BackCategory { get; private set; }
			public int BackGachaId { get; private set; }
			public GachaExecuteInfo Result { get; private set; }

			public void Load()
			{
				total = 0;
				count = 0;


				// バンドル
				ResourceManager.LoadAsync("ui_gacha", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});
				// total is raised after each group of requests, by one per requested path, so Done
				// compares against the full number of expected callbacks.
				++total;


				// シーン用
				ResourceManager.LoadAsync<GameObject>("anim_gacha|Gacha", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync<GameObject>("anim_gacha|Page", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync<GameObject>("anim_new|newBadge", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});
				total += 3;


				// 背景
				ResourceManager.LoadAsync<Texture2D>("bg_gacha|bg_light", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync<Texture2D>("bg_gacha|bg", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});
				total += 2;

				// SE
				ResourceManager.LoadAsync("gacha_sound|jingle_gacha_001", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});
				total += 1;

				ResourceManager.LoadAsync("bg001|album_bg", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});
				total += 1;


				// カードアイコン
			    var groupedItems = new System.Collections.Generic.HashSet<string>();

				foreach(var info in Result.Acquired)
				{
				    // Entries without a card only need their item thumbnail.
				    if (info.Card == null)
				    {
				        groupedItems.Add(info.Item.ThumbnailAssetPath);
				    }
				    else
				    {
				        groupedItems.Add(info.Card.AssetPath);
				        groupedItems.Add(info.Card.LargeAssetPath);
				    }
				}

			    total += groupedItems.Count;

			    ResourceManager.LoadAsync(groupedItems.ToArray(), ResourceCacheKey.Gacha, delegate(string path) {
			        ++count;
			    });
			}
		}

		[SerializeField] private RawImage animBackground;
		[SerializeField] private Transform[] books;
		[SerializeField] private Image[] bookImages;
		[SerializeField] private Transform selectedRoot;
		[SerializeField] private GachaMizuhikiAnimationParts mizuhikiAnim;
		[SerializeField] private ParticleSystem[] particles;
		[SerializeField] private RawImage effectBackground;
		[SerializeField] private BasicText effectText;
		[SerializeField] private Image blackoutImage;
		[SerializeField] private BasicButton[] bookButtons;

		/// <summary>
		/// Each loop pass captures its own copy of index, so every book button reports its own
		/// position instead of the loop's final count.
		/// </summary>
		void Awake()
		{
			// The editor wired each book's button to OnBookSelect with the book's index.
			for(int i = 0; i < bookButtons.Length; ++i) { var index = i; bookButtons[i].ClickHandler.AddListener(() => OnBookSelect(index)); }
		}

		private GachaBookAnimationParts parts;
		/// <summary>
		/// isSelectable gates OnBookSelect: it is false until OnActive, and false again after the
		/// first pick, so a second tap is ignored.
		/// </summary>
		private bool isSelectable;
		private int selectedIndex;
		/// <summary>
		/// These two slots are shared by every phase. Slot 0 holds the looping pulse first, then
		/// the book scale and blackout fade, then the book image fade, and ClearTween empties both
		/// slots between phases.
		/// </summary>
		private AbstractGoTween[] tweens = new AbstractGoTween[2];

		public override void OnPreactive()
		{
			base.OnPreactive();
			SoundManager.PlayBgm("gacha_sound|bgm_gacha_001", CacheKey);
			isSelectable = false;
			var preloader = Preload as Preloader;

			// 背景
			SetBackgroundView();

			// 本表示
			SetBookForSelectView(preloader.Result, preloader.BackCategory);
		}

		public override void OnActive()
		{
			base.OnActive();
			isSelectable = true;
		}

		public override void OnPredisactive()
		{
			// The book parts go back to the recycle pool instead of being destroyed, so they are
			// cleared first.
			if(parts != null)
			{
				parts.Clear();
				ResourceManager.ReturnRecyclePool(parts.gameObject);
			}
			parts = null;
		}

		//============================================================

		public void OnBookSelect(int index)
		{
			if(!isSelectable)
			{
				return;
			}

			isSelectable = false;

			selectedIndex = index;

			// The particles started in SetBackgroundView are stopped and hidden once a book is
			// chosen.
			for(int i = 0; i < particles.Length; ++i)
			{
				particles[i].Stop();
				particles[i].gameObject.SetActive(false);
			}

			// This ends the looping pulse still held in slot 0 before slot 0 is reused for the
			// scale tween.
			ClearTween();

			effectBackground.color = Color.clear;
			effectText.color = Color.clear;

			books[index].transform.SetParent(selectedRoot);
			books[index].transform.SetAsFirstSibling();

			// The mizuhiki animation is placed 6 units above the chosen book's local position.
			mizuhikiAnim.transform.localPosition = books[index].transform.localPosition + new Vector3(0.0f, 6.0f, 0.0f);

			// Over 1 s the book grows from scale 1 to 1.57 with QuadIn easing. Only when that
			// finishes does the mizuhiki play, and the end of the mizuhiki calls
			// OnMizuhikiAnimend.
			tweens[0] = books[index].LocalScaleFromTo(Vector3.one, new Vector3(1.57f, 1.57f, 1.0f), 1.0f, GoEaseType.QuadIn, delegate(AbstractGoTween tw) {
				mizuhikiAnim.Play();
			});
			tweens[0].play();
			Go.addTween(tweens[0]);

			// At the same time, the blackout image fades from alpha 0 to 0.4 over 1 s.
			tweens[1] = blackoutImage.FadeFromTo(0.0f, 0.4f, 1.0f, GoEaseType.QuadIn);
			tweens[1].play();
			Go.addTween(tweens[1]);

			SoundManager.PlaySe(ViewConst.GetAssetBundlePath("gacha_sound", "se_gacha_001"), CacheKey, false);
		}

		//============================================================

		/// <summary>背景セットアップ
		/// </summary>
		private void SetBackgroundView()
		{
			// オープン演出アニメ
			mizuhikiAnim.Initialize(OnMizuhikiAnimend);

			// 背景用レイアウト
			animBackground.texture = ResourceManager.GetSync<Texture>("bg_gacha|bg_light", CacheKey);

			// 背景
			ScreenManager.AddBackground("bg_gacha|bg", CacheKey);

			// 表現
			for(int i = 0; i < particles.Length; ++i)
			{
				particles[i].gameObject.SetActive(true);
				particles[i].Play();
			}

			var easeFunc = GoTweenUtils.easeFunctionForType(GoEaseType.Linear);

			// The pulse is tagged with id 1 and ping-pongs forever on a 1 s duration. Its onUpdate
			// changes only the alpha of the effect background and text together, keeping their
			// RGB.
			var effectConfig = new GoTweenConfig()
				.setId(1)							// des:タグ付け
				.setIterations(-1, GoLoopType.PingPong)	// des:ループ回数 & ループタイプ
				.onUpdate(delegate(AbstractGoTween tw) {
					// Even cycles give a rising t and odd cycles give 1 minus it. With linear
					// easing, an elapsed time of 1.25 s falls in cycle 1 with an eased value of
					// 0.25, so alpha is 0.75 on the way down.
					var t = ((int)(tw.totalElapsedTime / tw.duration) % 2 == 0) ? easeFunc(tw.totalElapsedTime % tw.duration, 0.0f, 1.0f, tw.duration) : 1.0f - easeFunc(tw.totalElapsedTime % tw.duration, 0.0f, 1.0f, tw.duration);
					var alpha = Mathf.Lerp(0.0f, 1.0f, t);
					var color = effectBackground.color;
					color.a = alpha;
					effectBackground.color = color;
					color = effectText.color;
					color.a = alpha;
					effectText.color = color;

				})
			;

			tweens[0] = new GoTween(effectBackground, 1.0f, effectConfig);
			Go.addTween(tweens[0]);
		}

		/// <summary>本 Setup
		/// </summary>
		private void SetBookForSelectView(GachaExecuteInfo info, GachaCategory category)
		{
			// Every category except Point counts as premium, and all book images then get the
			// premium sprite.
			var isPremium = category != GachaCategory.Point;
			var bookAssetName = (isPremium) ? "anim_gacha|book_premium_spine" : "anim_gacha|book_normal_spine";
			for(int i = 0; i < bookImages.Length; ++i)
			{
				bookImages[i].sprite = ResourceManager.GetSync<Sprite>(bookAssetName, CacheKey);
			}

			// The animation parts are added on the Hud root and call OnAnimationEnd when the
			// opening finishes. OnPredisactive later returns them to the pool.
			parts = ScreenManager.AddParts<GachaBookAnimationParts>(ScreenRoot.Hud, "anim_gacha|Gacha", CacheKey);
			parts.Initialize(info, isPremium, OnAnimationEnd);
		}

		/// <summary>演出Moveが終わったので、本を開く
		/// </summary>
		private void OnMizuhikiAnimend()
		{
			// This completes and discards the scale and blackout tweens before slot 0 takes the
			// fade.
			ClearTween();

			// 本を開く
			parts.Open();

			// Only the chosen book's image fades to alpha 0, over 0.35 s.
			tweens[0] = bookImages[selectedIndex].FadeTo(0.0f, 0.35f, GoEaseType.Linear);
			tweens[0].play();
			Go.addTween(tweens[0]);
		}

		/// <summary>
		/// アニメが終わった時の処理
		/// </summary>
		void OnAnimationEnd()
		{
			// The BGM and voice stop before the result screen, which starts its own BGM.
			SoundManager.StopCurrentBgm(false);
			SoundManager.StopCurrentVoice(false);

			var preloader = Preload as Preloader;
			// The back category, gacha id and result go forward unchanged, so the result screen
			// can show the draw and return to the same gacha.
			var param = new GachaResultScreen.Preloader(preloader.BackCategory, preloader.BackGachaId, preloader.Result);
			ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/Gacha/GachaResultScreen", ResourceCacheKey.Gacha);
		}

		private void ClearTween()
		{
			if(tweens == null || tweens.Length == 0)
			{
				return;
			}

			for(int i = 0; i < tweens.Length; ++i)
			{
				if(tweens[i] == null)
				{
					continue;
				}

				tweens[i].CompleteImmediate();
				tweens[i].SafeDestroy();
				tweens[i] = null;
			}
		}
	}
}

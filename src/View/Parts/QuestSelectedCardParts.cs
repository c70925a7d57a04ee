/*
 * Shows the selected cards as a popup: each card moves from 200 units up to its row and fades in,
 * one after another. If every card is the same, a special attack title and symbol follow; if the
 * cards differ but share an attribute, an attribute banner follows. Create fills the view and
 * starts one GoTweenFlow whose completion calls Hide. It also registers a one-shot ScreenManager
 * intercept that finishes everything at once. onPreEnd fires once the first card has faded in, and
 * onEnd after the fade-out, or both at once from the intercept; Clear stops every tween, is
 * guarded by IsCleared and returns the object to the pool.
 */
using Product.DM;
using Product.UI;
using Product.UI.Component;
using Product.View.Model;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts {

	public class QuestSelectedCardParts : MonoBehaviour {

		[Serializable]
		public struct CardComponent {
			public Transform TargetTransform;
			public CanvasGroup TargetGroup;
			public Image CardImage;
			public Image CardAttrImage;
			public Image CardAttrEffectTextImage;
			public BasicText CardAttrEffectText;
			public Image Effect1Image;
			public Image Effect2Image;
		}

		[Serializable]
		public struct AttrEffectComponent {
			public GameObject Root;
			public Image AttrIcon;
			public Image AttrTextIcon;
			public Image EffectTextBackground;
			public BasicText EffectText;
		}

		[Serializable]
		public struct SpYokaiAttackComponent {
			public GameObject Root;
			public Image Symbol;
			public Image SymbolBg;
			public RectTransform TitleLeft;
			public RectTransform TitleRight;
			public RectTransform EffectLeft;
			public RectTransform EffectRight;
		}

		private const string AttrEffectBgAssetPath = "ui_quest|atk_txt_bg_{0}";
		private const string AttrTextAssetPath = "ui_quest|atb_txt_{0}";
		private const string AttrEffectTextBgAssetPath = "ui_quest|atk_efk_bg_{0}";
		/// <summary>
		/// Local y each shown card starts from; Play moves it to 0.
		/// </summary>
		private const float CardInitPositionY = 200f;

		[SerializeField]
		private CanvasGroup root;

		[SerializeField]
		private RectTransform cardRoot;

		[SerializeField]
		private CardComponent[] cardComponents;

		[SerializeField]
		private AttrEffectComponent attrEffectComponent;

		[SerializeField]
		private SpYokaiAttackComponent spYokaiAtkComponent;

		/// <summary>
		/// Set by Clear and reset at the end of Play; the intercept checks it so a part that
		/// already finished is not cleared again.
		/// </summary>
		public bool IsCleared { get; private set; }

		private int cardCount;

		/// <summary>
		/// Main flow built by Play, replaced by the fade-out tween in Hide; Skip completes
		/// whichever one is current.
		/// </summary>
		private AbstractGoTween tween;
		/// <summary>
		/// Flow started when the special attack titles meet; Skip does not touch it, only Clear
		/// stops it.
		/// </summary>
		private AbstractGoTween subTween;
		/// <summary>
		/// One effect-scroll flow per shown card, each started when that card finishes fading in;
		/// Clear completes and drops them all.
		/// </summary>
		private List<GoTweenFlow> cardMoveEndTweens;
		/// <summary>
		/// Both callbacks are nulled after their one call, so the tween path and the intercept
		/// never run them twice.
		/// </summary>
		private Action onPreEnd;
		private Action onEnd;


		public static QuestSelectedCardParts Create(YokaiCardInfo[] selectedCards,bool isAllSameAttr,BattleYokaiAttackType attackType,bool isAllSameCard, Action preEndCallback, Action endCallback) {
			var parts = ScreenManager.AddParts<QuestSelectedCardParts>(ScreenRoot.Popup, "Parts/QuestSelectedCardParts", ScreenManager.CurrentScreen.CacheKey);

			// Identical cards take priority over matching attributes. For example, three identical
			// cards give the special attack only, and three different cards of one attribute give
			// the attribute banner.
			parts.InitializeView(selectedCards, !isAllSameCard && isAllSameAttr, attackType, isAllSameCard);
			// The wrapped end callback releases the intercept before calling the caller's
			// callback, so a normal finish leaves no intercept behind.
			parts.Play(!isAllSameCard && isAllSameAttr, isAllSameCard, preEndCallback, () => {
				ScreenManager.ReleaseInterceptOnce();
				endCallback.SafeInvoke();
			});

			// Runs the remaining callbacks in order, pre-end first, then clears at once; an
			// already cleared part is left alone.
			ScreenManager.InterceptOnce(() => {
				if(parts.IsCleared == true) {
					return;
				}

				parts.onPreEnd.SafeInvoke();
				parts.onPreEnd = null;

				parts.onEnd.SafeInvoke();
				parts.onEnd = null;

				parts.Clear();
			}, UI.Exclusive.ExclusiveGroup._2);

			return parts;
		}

		/// <summary>
		/// Jumps the current main tween to its end and destroys it; subTween and the card effect
		/// flows are left to Clear.
		/// </summary>
		public void Skip() {

			if (this.tween != null) {
				this.tween.complete();
				this.tween.destroy();
			}
			this.tween = null;
		}

		public void Clear() {

			if (this.IsCleared == true) {
				return;
			}
			// Set before anything is completed, so a completion handler that calls Clear again,
			// such as Hide's fade-out, returns at once.
			this.IsCleared = true;

			this.Skip();

			if (this.subTween != null) {
				this.subTween.complete();
				this.subTween.destroy();
			}
			this.subTween = null;

			foreach (var tween in this.cardMoveEndTweens) {
				tween.complete();
				tween.destroy();
			}
			this.cardMoveEndTweens.Clear();
			this.cardMoveEndTweens = null;

			ResourceManager.ReturnRecyclePool(this.gameObject);
		}

		/// <summary>
		/// Fills slots from selectedCards in order and hides the rest; dic and dic2 cache the icon
		/// and banner sprites per attack type, so cards that share a type load each sprite once.
		/// </summary>
		private void InitializeCardComponent(YokaiCardInfo[] selectedCards,bool isSameAttr,bool isAllSameCard) {
			cardCount = selectedCards.Length;

			var dic = new Dictionary<BattleYokaiAttackType, Sprite>();
			var dic2 = new Dictionary<BattleYokaiAttackType, Sprite>();

			Material mat = null;

			for (int i = 0; i < this.cardComponents.Length; i++) {
				var component = this.cardComponents[i];
				var isActive = i < cardCount;
				component.TargetTransform.gameObject.SetActive(isActive);

				if (isActive == false) {
					continue;
				}

				var info = selectedCards[i];
				var attackType = info.AttackType;

				var prefix = attackType.ToColorPrefix();

				//Materialが無ければセッティング
				if(component.CardImage.sprite == null ) {
					if( mat == null ) {
						mat = ResourceManager.GetSync<Material>("mat_quest|CharaSelectCutInMask" , ScreenManager.CurrentScreen.CacheKey );
					}
					component.CardImage.material = GameObject.Instantiate<Material>(mat);
				}

				var sprite = ResourceManager.GetSync<Sprite>(info.YoketsuAssetPath, ScreenManager.CurrentScreen.CacheKey);
				component.CardImage.sprite = sprite;

				// The sprite's UV rectangle is passed to the mask material as _Rect.
				var rect = sprite.GetSpriteUv();

				component.CardImage.material.SetVector("_Rect", rect);
				// Per-card icon and banner show only when the attributes differ and the cards are
				// not all identical.
				component.CardAttrImage.gameObject.SetActive(!isSameAttr && !isAllSameCard);
				component.CardAttrEffectTextImage.gameObject.SetActive(!isSameAttr && !isAllSameCard);

				// 全員同じ属性ならアイコン、テキストは表示しない
				if (isSameAttr == false) {
					Sprite icon;
					if (!dic.TryGetValue(attackType, out icon)) {
						icon = ResourceManager.GetSync<Sprite>(attackType.ToIconPath(), ScreenManager.CurrentScreen.CacheKey);
						dic.Add(attackType, icon);
					}
					component.CardAttrImage.sprite = icon;


					Sprite textImage;
					if (!dic2.TryGetValue(attackType, out textImage)) {
						textImage = ResourceManager.GetSync<Sprite>(string.Format(AttrEffectBgAssetPath, prefix), ScreenManager.CurrentScreen.CacheKey);
						dic2.Add(attackType, textImage);
					}
					component.CardAttrEffectTextImage.sprite = textImage;
					component.CardAttrEffectText.DicKey = attackType.ToDescriptionDicKey();
				}

				component.Effect1Image.color = attackType.ToAttrEffectColor();
				component.Effect1Image.rectTransform.anchoredPosition = Vector2.zero;

				component.Effect2Image.rectTransform.anchoredPosition = Vector2.zero;
			
				component.TargetGroup.alpha = 0;
			}

			// The layout is rebuilt first so each card's x comes from the layout before y is
			// overwritten; Play keeps that x when moving to y 0.
			LayoutRebuilder.ForceRebuildLayoutImmediate(cardRoot);

			for (int i = 0; i < cardCount; i++) {
				var pos = cardComponents[i].TargetTransform.localPosition;
				pos.y = CardInitPositionY;

				cardComponents[i].TargetTransform.localPosition = pos;
			}

			dic.Clear();
			dic2.Clear();
		}

		/// <summary>
		/// Only Luck, Power and Skill set a text key; any other type keeps the key already on the
		/// text. Luck also uses the smaller LargeMedium size.
		/// </summary>
		private void InitializeAttrEffectComponent(BattleYokaiAttackType attackType) {
			switch (attackType) {
				case BattleYokaiAttackType.Luck:
					attrEffectComponent.EffectText.DicKey = "UI_DES_CHOICE_ALL_LUCK";
					break;
				case BattleYokaiAttackType.Power:
					attrEffectComponent.EffectText.DicKey = "UI_DES_CHOICE_ALL_ATTACK";
					break;
				case BattleYokaiAttackType.Skill:
					attrEffectComponent.EffectText.DicKey = "UI_DES_CHOICE_ALL_SKILL";
					break;
			}

			attrEffectComponent.EffectText.SizeType = attackType == BattleYokaiAttackType.Luck ? FontSizeType.LargeMedium : FontSizeType.Large;

			var prefix = attackType.ToColorPrefix();
			// The banner starts one parent width to the left and the text one width to the right
			// of its current x. For example, width 1080 and x 0 puts the text at 1080; both later
			// slide to 0.
			var parentRectTrans = this.transform as RectTransform;
			var parentWidth = parentRectTrans.rect.width;

			attrEffectComponent.EffectTextBackground.sprite = ResourceManager.GetSync<Sprite>(string.Format(AttrEffectTextBgAssetPath, prefix), ScreenManager.CurrentScreen.CacheKey);
			attrEffectComponent.EffectTextBackground.rectTransform.anchoredPosition = new Vector2(-parentWidth, 0);

			var trans = attrEffectComponent.EffectText.rectTransform;
			trans.anchoredPosition = new Vector2(parentWidth - trans.anchoredPosition.x, 0);

			var transparent = Color.white;
			transparent.a = 0;

			// The icon starts transparent and the text icon at zero scale; SetAttrEffectTween
			// reveals them.
			attrEffectComponent.AttrIcon.sprite = ResourceManager.GetSync<Sprite>(attackType.ToIconPath(), ScreenManager.CurrentScreen.CacheKey);
			attrEffectComponent.AttrIcon.color = transparent;

			attrEffectComponent.AttrTextIcon.sprite = ResourceManager.GetSync<Sprite>(string.Format(AttrTextAssetPath, prefix), ScreenManager.CurrentScreen.CacheKey);
			attrEffectComponent.AttrTextIcon.transform.localScale = Vector3.zero;
		}

		/// <summary>
		/// Title halves start one parent width to the left and right, effects at 0, the symbol
		/// transparent and its background fully clear at scale 1.
		/// </summary>
		private void InitializeSpYokaiAttackComponent() {
			var parentRectTrans = this.transform as RectTransform;
			var parentWidth = parentRectTrans.rect.width;

			spYokaiAtkComponent.TitleLeft.anchoredPosition = new Vector2(-parentWidth, 0);
			spYokaiAtkComponent.TitleRight.anchoredPosition = new Vector2(parentWidth, 0);

			spYokaiAtkComponent.EffectLeft.anchoredPosition = spYokaiAtkComponent.EffectRight.anchoredPosition = Vector2.zero;

			var transparent = spYokaiAtkComponent.Symbol.color;
			transparent.a = 0;

			spYokaiAtkComponent.Symbol.color = transparent;
			spYokaiAtkComponent.SymbolBg.transform.localScale = Vector3.one;
			spYokaiAtkComponent.SymbolBg.color = new Color(0, 0, 0, 0);
		}

		private void InitializeView(YokaiCardInfo[] selectedCards,bool isAllSameAttr,BattleYokaiAttackType attackType, bool isAllSameCard) {
			root.alpha = 1;
			// Must exist before Play, because GetCardMoveEndCallback adds a flow for every card.
			cardMoveEndTweens = new List<GoTweenFlow>();

			InitializeCardComponent(selectedCards , isAllSameAttr , isAllSameCard);

			spYokaiAtkComponent.Root.SetActive(isAllSameCard);
			if (isAllSameCard) {
				InitializeSpYokaiAttackComponent();
			}

			attrEffectComponent.Root.SetActive(isAllSameAttr);
			if (isAllSameAttr) {
				InitializeAttrEffectComponent(attackType);
			}
		}

		private void Play(bool isAllSameAttr, bool isAllSameCard, Action preEndCallback, Action endCallback) {
			onPreEnd = preEndCallback;
			onEnd = endCallback;

			var tweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setId(1).onComplete((_) => {
				Hide();
			}));

			var cardWaitDelay = 0.3f;

			for (int i = 0; i < cardCount; i++) {
				var component = cardComponents[i];
				// Each card starts i*0.03 s after the previous one, so four cards start at 0.3,
				// 0.33, 0.39 and 0.48.
				cardWaitDelay += i * 0.03f;

				// Moves to y 0 over 0.08 s, keeping the layout x; the card sound plays as each
				// move begins.
				var moveTween = component.TargetTransform.LocalMoveTo(
					new Vector3(component.TargetTransform.localPosition.x,0,0), 0.08f, GoEaseType.QuadOut);
				moveTween.setOnBeginHandler((_) => {
					SoundManager.PlaySe(ViewConst.GetAssetBundlePath("quest_sound", "se_quest_007"), ScreenManager.CurrentScreen.CacheKey, false);
				});

				tweenFlow.insert(cardWaitDelay, moveTween);

				// A card's effect scroll starts when its fade-in ends; the first card's handler
				// also fires onPreEnd once.
				var handler = GetCardMoveEndCallback(component);
				if (i == 0) {
					handler += () => {
						onPreEnd.SafeInvoke();
						onPreEnd = null;
					};
				}

				tweenFlow.insert(cardWaitDelay, component.TargetGroup.FadeTo(1, 0.08f, GoEaseType.Linear, (_) => {
					handler.SafeInvoke();
				}));
			}

			if (isAllSameCard) {
				// The follow-up starts 0.5 s after the last card's move ends: with four cards,
				// 0.48 + 0.08 + 0.5 = 1.06 s.
				SetSpYokaiAttackTween(tweenFlow, 0.08f + cardWaitDelay + 0.5f);
			} else if (isAllSameAttr) {
				SetAttrEffectTween(tweenFlow, 0.08f + cardWaitDelay + 0.5f);
			}

			tween = tweenFlow;
			this.tween.play();
			this.IsCleared = false;
		}

		/// <summary>
		/// Builds a flow without starting it: Effect1 moves 300 down over 5 s, Effect2 200 down
		/// over 10 s. The returned action starts it, and the flow is recorded so Clear can stop it.
		/// </summary>
		private Action GetCardMoveEndCallback(CardComponent component) {

			var tweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
			
			var transition1 = component.Effect1Image.rectTransform.AnchoredMoveTo(new Vector2(0, -300), 5f, 0f, GoEaseType.Linear, null);
			tweenFlow.insert(0f, transition1);
			
			var transition2 = component.Effect2Image.rectTransform.AnchoredMoveTo(new Vector2(0, -200), 10f, 0f, GoEaseType.Linear, null);
			tweenFlow.insert(0f, transition2);

			cardMoveEndTweens.Add(tweenFlow);

			Action callback = () => tweenFlow.play();
			return callback;
		}

		/// <summary>
		/// From baseDelay, the icon fades in at +0 over 0.1 s, the banner and text slide in at
		/// +0.25 over 0.25 s, and the text icon scales up at +0.35 over 0.4 s. An empty 0.01 s
		/// tween on the same transform follows at +0.75.
		/// </summary>
		private void SetAttrEffectTween(GoTweenFlow tweenFlow, float baseDelay) {

			var attrTween = attrEffectComponent.AttrIcon.FadeTo(1f, 0.1f, GoEaseType.Linear, null);
			attrTween.setOnBeginHandler((_) => {
				attrEffectComponent.AttrIcon.color = Color.white;
			});
			tweenFlow.insert(baseDelay, attrTween);

			var slideAnimDelay = baseDelay + 0.25f;
			SetAttrEffectTextSlideAnimation(tweenFlow, slideAnimDelay, attrEffectComponent.EffectTextBackground.rectTransform);
			SetAttrEffectTextSlideAnimation(tweenFlow, slideAnimDelay, attrEffectComponent.EffectText.rectTransform);

			var effectTextIconTrans = attrEffectComponent.AttrTextIcon.transform;
			var effectTextIconTween = effectTextIconTrans.LocalScaleFromTo(ViewConst.QuestSelectedCardAnimation.EffectTextIconStartScale, Vector3.one, 0.4f, GoEaseType.CubicIn);
			tweenFlow.insert(baseDelay + 0.35f, effectTextIconTween);
			tweenFlow.insert(baseDelay + 0.35f + 0.4f, Go.to(effectTextIconTrans, 0.01f, new GoTweenConfig()));
		}

		private void SetAttrEffectTextSlideAnimation(GoTweenFlow tweenFlow, float delay, RectTransform rectTrans) {
			var slideTween = rectTrans.AnchoredMoveTo(Vector2.zero, 0.25f, 0, GoEaseType.ExpoOut, null);
			tweenFlow.insert(delay, slideTween);
		}

		/// <summary>
		/// Titles slide in from both sides over 0.3 s and start the sub animation when they arrive.
		/// At +0.4 the symbol shrinks from 3x with a sound at its end, and at +0.6 its colour goes
		/// from 0.3 alpha to white.
		/// </summary>
		private void SetSpYokaiAttackTween(GoTweenFlow tweenFlow, float baseDelay) {

			tweenFlow.insert(baseDelay, spYokaiAtkComponent.TitleLeft.AnchoredMoveTo(Vector2.zero,0.3f,0,GoEaseType.ExpoIn,null));

			tweenFlow.insert(baseDelay, spYokaiAtkComponent.TitleRight.AnchoredMoveTo(Vector2.zero, 0.3f, 0, GoEaseType.ExpoIn, (_) => {
				StartSpYokaiAttackSubAnimation();
			}));
			
			baseDelay += 0.4f;
			
			var beforeScale = Vector3.one * 3;
			var symbolEffectTween = spYokaiAtkComponent.Symbol.transform.LocalScaleFromTo(beforeScale, Vector3.one, 0.2f, GoEaseType.CircIn, (_) => {
				SoundManager.PlaySe(ViewConst.GetAssetBundlePath("quest_sound", "se_quest_008"), ScreenManager.CurrentScreen.CacheKey, false);
			});

			var startColor = new Color(1, 1, 1, 0.3f);
			symbolEffectTween.setOnBeginHandler((_) => {
				spYokaiAtkComponent.Symbol.color = startColor;
			});

			tweenFlow.insert(baseDelay, symbolEffectTween);

			baseDelay += 0.2f;
			tweenFlow.insert(baseDelay, spYokaiAtkComponent.Symbol.ColorFromTo(startColor,Color.white,0.2f,0,GoEaseType.CircIn,null));
		}

		/// <summary>
		/// An empty 10 s tween moves the two effect images 2 units apart on each update, so the
		/// distance depends on the update count. Meanwhile the symbol background grows to 3x in x
		/// and y over 2 s.
		/// </summary>
		private void StartSpYokaiAttackSubAnimation() {

			var tweenFlow = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));

			var config = new GoTweenConfig().onUpdate((tw) => {
				var anchoredPos = spYokaiAtkComponent.EffectLeft.anchoredPosition;
				anchoredPos.x += 2;
				spYokaiAtkComponent.EffectLeft.anchoredPosition = anchoredPos;

				var anchoredPosRight = spYokaiAtkComponent.EffectRight.anchoredPosition;
				anchoredPosRight.x -= 2;
				spYokaiAtkComponent.EffectRight.anchoredPosition = anchoredPosRight;
			});

			tweenFlow.insert(0, new GoTween(spYokaiAtkComponent.EffectLeft, 10, config));

			var scaleDest = Vector3.one * 3;
			scaleDest.z = 1;

			var symbolTween = spYokaiAtkComponent.SymbolBg.transform.LocalScaleFromTo(Vector3.one, scaleDest, 2, GoEaseType.Linear);
			symbolTween.setOnBeginHandler((_) => {
				spYokaiAtkComponent.SymbolBg.color = new Color(1, 1, 1, 0.1f);
			});

			tweenFlow.insert(0, symbolTween);
			subTween = tweenFlow;
			subTween.play();
		}

		/// <summary>
		/// Completes the main flow, then reuses tween for the fade-out so Skip or Clear can cut it
		/// short; Clear runs before onEnd.
		/// </summary>
		private void Hide() {
			Skip();

			tween = root.FadeTo(0, 0.35f, 1f, GoEaseType.Linear, (tw) => {
				Clear();
				onEnd.SafeInvoke();
				onEnd = null;
			});
			Go.addTween(tween);
		}

		/// <summary>
		/// Destroys the per-card material copies made in InitializeCardComponent, skipping the
		/// default and ETC1 materials, and clears each reference.
		/// </summary>
		private void OnDestroy() {
			//sharedMaterialクラッシュ対策
			for(int i = 0; i < this.cardComponents.Length; i++) {
				var cardMaterial = this.cardComponents[i].CardImage.material;
				if (cardMaterial != this.cardComponents[i].CardImage.defaultMaterial && cardMaterial != Image.defaultETC1GraphicMaterial) {
					UnityEngine.Object.Destroy(cardMaterial);
				}
				this.cardComponents[i].CardImage.material = null;
			}
		}
	}
}

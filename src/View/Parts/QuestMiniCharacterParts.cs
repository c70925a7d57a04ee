/*
 * Drives one small character sprite in the quest battle view, either a student on the left-hand
 * slot table or an enemy on the right-hand one, from spawning out of the recycle pool to being
 * returned to it. Create places the object and calls ResetView, and UpdateView then binds an info
 * model; SetMiniCharaSprite reads that model, so the expression-changing methods need UpdateView
 * first. The action methods return unplayed GoKit tweens for the caller to sequence, and callbacks
 * fire when those tweens finish. Looping or replaceable animations live in the tweens array,
 * indexed by TweenType, and live AnimationEffects are stepped in Update until they end.
 */
using GameDataModel = Product.DM;


namespace Product.View.Parts
{
	public class QuestMiniCharacterParts : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Each value is cast to an int to index the tweens array, so the array length of 5 has to
		/// match the number of values here.
		/// </summary>
		private enum TweenType
		{
			Idling,
			TargetIcon,
			GameClear,
			Yokai,
			Damage
		}

		/// <summary>
		/// Id set on the configs of the tweens built here; GoKit can use it to find or stop them as
		/// a group.
		/// </summary>
		private const int TweenId = 1;

		[UnityEngine.SerializeField]
		private UnityEngine.CanvasGroup canvasGroup;
		[UnityEngine.SerializeField]
		private UnityEngine.UI.Image characterImage;
		[UnityEngine.SerializeField]
		private UnityEngine.UI.Image yokaiImage;
		[UnityEngine.SerializeField]
		private Product.UI.Component.BasicButton characterButton;
		[UnityEngine.SerializeField]
		private Product.UI.Component.BasicSlider hp;
		[UnityEngine.SerializeField]
		private UnityEngine.Transform effectValueRoot;
		[UnityEngine.SerializeField]
		private UnityEngine.UI.Graphic targetIcon;
		[UnityEngine.SerializeField]
		private UnityEngine.Transform iconRoot;
		[UnityEngine.SerializeField]
		private UnityEngine.Transform effectRoot;
		[UnityEngine.SerializeField]
		private UnityEngine.RectTransform shadow;

		private int index;
		private bool isEnemy;
		/// <summary>
		/// Resting slot for this character, chosen in Create from the slot tables by index and
		/// enemy count.
		/// </summary>
		private UnityEngine.Vector3 defaultPosition;
		/// <summary>
		/// Slot a student moves to while a yokai card is shown; for an enemy it equals
		/// defaultPosition, so the yokai-aware branches always resolve to the normal slot for
		/// enemies.
		/// </summary>
		private UnityEngine.Vector3 defaultYoketsuPosition;
		/// <summary>
		/// Off-slot x position with the slot's y, where the character starts in Create and where
		/// Hide sends it back.
		/// </summary>
		private UnityEngine.Vector3 hidePosition;
		private Product.View.Model.IMiniCharacterInfo info;
		/// <summary>
		/// Buff and debuff icons under iconRoot, in the order UpdateView or AddSkillEffect created
		/// them; they are only populated for enemies.
		/// </summary>
		private System.Collections.Generic.IList<QuestSkillEffectIconParts> iconParts;
		private System.Action<int> clickAction;

		public int Index
		{
			get { return this.index; }
		}

		public bool IsEnemy
		{
			get { return this.isEnemy; }
		}

		public Product.View.Model.IMiniCharacterInfo Info
		{
			get { return this.info; }
		}

		/// <summary>
		/// Horizontal lunge distance used by Attack and UseSkill; it is added for enemies and
		/// subtracted for students.
		/// </summary>
		private static readonly UnityEngine.Vector3 AttackAddPosition = new UnityEngine.Vector3(120.0f, 0.0f, 0.0f);
		/// <summary>
		/// Student slots by index 0 to 2, so Create's index must be in that range for a student.
		/// </summary>
		private static readonly System.Collections.Generic.IList<UnityEngine.Vector3> StudentPosition = new System.Collections.Generic.List<UnityEngine.Vector3>
		{
			new UnityEngine.Vector3(-181.0f, 60.0f, 0.0f),
			new UnityEngine.Vector3(-116.0f, -2.0f, 0.0f),
			new UnityEngine.Vector3(-52.0f, -70.0f, 0.0f)
		};
		/// <summary>
		/// Enemy layouts keyed by how many enemies are present (1 to 3), each listing slots by
		/// index. An enemyCount outside 1–3, including the default 0, or an index past the list,
		/// makes GetPosition throw.
		/// </summary>
		private static readonly System.Collections.Generic.IDictionary<int, System.Collections.Generic.IList<UnityEngine.Vector3>> EnemyPosition =
			new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IList<UnityEngine.Vector3>>
			{
				{
					1, new System.Collections.Generic.List<UnityEngine.Vector3>
					{
						new UnityEngine.Vector3(143.0f, -19.0f, 0.0f)
					}
				},
				{
					2, new System.Collections.Generic.List<UnityEngine.Vector3>
					{
						new UnityEngine.Vector3(196.0f, 29.0f, 0.0f),
						new UnityEngine.Vector3(89.0f, -39.0f, 0.0f)
					}
				},
				{
					3, new System.Collections.Generic.List<UnityEngine.Vector3>
					{
						new UnityEngine.Vector3(214.0f, 79.0f, 0.0f),
						new UnityEngine.Vector3(84.0f, 10.0f, 0.0f),
						new UnityEngine.Vector3(220.0f, -75.0f, 0.0f)
					}
				}
			};
		/// <summary>
		/// Student slots used while a yokai card is shown, matched by index to StudentPosition.
		/// </summary>
		private static readonly System.Collections.Generic.IList<UnityEngine.Vector3> YoketsuPosition = new System.Collections.Generic.List<UnityEngine.Vector3>
		{
			new UnityEngine.Vector3(-187.0f, 67.0f, 0.0f),
			new UnityEngine.Vector3(-143.0f, 2.0f, 0.0f),
			new UnityEngine.Vector3(-103.0f, -70.0f, 0.0f)
		};
		/// <summary>
		/// The yokai image slides between these two local positions and fades between the two
		/// colours below, which differ only in alpha.
		/// </summary>
		private static readonly UnityEngine.Vector3 YokaiShowPosition = new UnityEngine.Vector3(72.0f, 14.0f, 0.0f);
		private static readonly UnityEngine.Vector3 YokaiHidePosition = new UnityEngine.Vector3(300.0f, 14.0f, 0.0f);
		private static readonly UnityEngine.Color YokaiShowColor = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
		private static readonly UnityEngine.Color YokaiHideColor = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 0.0f);
		/// <summary>
		/// Create mirrors this value by side: a student starts at x = 60 and an enemy at x = -60,
		/// at its slot's y.
		/// </summary>
		private const float HideXPosition = 60.0f;
		/// <summary>
		/// Half-length of one idle breath; Attack also uses it as the hold time between lunge and
		/// return.
		/// </summary>
		private const float BreathScaleDuration = 0.3f;
		/// <summary>
		/// Pause between idle breath halves. Show and Hide also use it as the move time when the
		/// character is already at its target.
		/// </summary>
		private const float BreathPeriod = 0.05f;
		private static readonly UnityEngine.Vector3 NormalScale = new UnityEngine.Vector3(0.985f, 0.985f, 1.0f);
		private static readonly UnityEngine.Vector3 BreathScale = new UnityEngine.Vector3(1.01f, 1.01f, 1.0f);
		/// <summary>
		/// Penner-style linear ease with arguments (t, start, change, duration), so (t, 0, 1, d)
		/// gives t / d.
		/// </summary>
		private static readonly System.Func<float, float, float, float, float> LinearFunc = GoTweenUtils.easeFunctionForType(GoEaseType.Linear);
		private static readonly UnityEngine.Vector3 TargetIconScaleFrom = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
		private static readonly UnityEngine.Vector3 TargetIconScaleTo = new UnityEngine.Vector3(0.8f, 0.8f, 1.0f);
		private static readonly UnityEngine.Color TargetIconColorFrom = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
		private static readonly UnityEngine.Color TargetIconColorTo = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 0.7f);
		/// <summary>
		/// One fade-and-shrink sweep of the target marker takes 0.8 s; the zero period adds no
		/// pause between sweeps.
		/// </summary>
		private const float TargetIconDuration = 0.8f;
		private const float TargetIconPeriod = 0.0f;
		/// <summary>
		/// One slot per TweenType; a null slot means nothing of that kind is running.
		/// </summary>
		private AbstractGoTween[] tweens = new AbstractGoTween[5];
		/// <summary>
		/// Effects currently playing; Update steps them and drops each one once IsEnd is set.
		/// </summary>
		private System.Collections.Generic.IList<Product.UI.Effect.AnimationEffect> effects = new System.Collections.Generic.List<Product.UI.Effect.AnimationEffect>();
		private UnityEngine.Transform cachedImageTransform;
		/// <summary>
		/// Target HP the enemy bar moves toward in Update. Damage and Heal change it when their
		/// tween begins, not when they are called.
		/// </summary>
		private int currentHp;
		/// <summary>
		/// Time since the last HP target change; Update divides it by 0.5 s to drive the bar
		/// catch-up.
		/// </summary>
		private float hpElapsedTime;

		/// <summary>
		/// Falls back to the character image's own transform while the cached field is null, which
		/// is how ResetView leaves it.
		/// </summary>
		private UnityEngine.Transform CachedImageTransform
		{
			get { return this.cachedImageTransform ?? this.characterImage.transform; }
		}

		/// <summary>
		/// The icon list is created here rather than at the field, so ResetView, which Create
		/// calls, finds it ready on a freshly instantiated object.
		/// </summary>
		private void Awake()
		{
			this.iconParts = new System.Collections.Generic.List<QuestSkillEffectIconParts>();
			// The editor wired the character button to OnClick.
			this.characterButton.ClickHandler.AddListener(this.OnClick);
		}

		/// <summary>
		/// Steps live effects and, for enemies, eases the HP bar toward currentHp. The early return
		/// skips both when no effect is live.
		/// </summary>
		private void Update()
		{
			if (this.effects.Count == 0)
			{
				return;
			}

			// The loop walks backwards so that RemoveAt does not shift entries not yet visited.
			for (var i = this.effects.Count - 1; 0 <= i; i--)
			{
				this.effects[i].Update();
				if (this.effects[i].IsEnd)
				{
					this.effects.RemoveAt(i);
				}
			}

			// Each frame lerps from the bar's current value by a growing fraction. For example,
			// with elapsed 0.25 s the bar covers half of the remaining gap, and from 0.5 s on the
			// fraction is 1 and the bar lands exactly on currentHp.
			if (this.isEnemy && this.hp.value != this.currentHp)
			{
				this.hpElapsedTime += UnityEngine.Time.deltaTime;
				this.hp.value = UnityEngine.Mathf.Lerp(this.hp.value, this.currentHp, UnityEngine.Mathf.Clamp01(this.hpElapsedTime / 0.5f));
			}
		}

		public void OnClick()
		{
			this.clickAction.SafeInvoke(this.index);
		}
		
		/// <summary>
		/// Completes and then destroys every stored tween and nulls its slot, so later checks for
		/// null treat all animations as stopped.
		/// </summary>
		private void ResetTween()
		{
			for (var i = 0; i < this.tweens.Length; ++i)
			{
				if (this.tweens[i] == null)
				{
					continue;
				}

				this.tweens[i].CompleteImmediate();
				this.tweens[i].SafeDestroy();
				this.tweens[i] = null;
			}
		}
		
		/// <summary>
		/// Takes an object from the resource cache for the current screen and reparents it. The
		/// object starts at its off-slot position, so a later Show slides it in. For example, enemy
		/// index 1 of 2 gets the slot (89, -39) and starts at (-60, -39).
		/// </summary>
		public static QuestMiniCharacterParts Create(UnityEngine.Transform parent, int index, bool isEnemy, int enemyCount = 0, System.Action<int> clickAction = null)
		{
			var nextPosition = GetPosition(index, isEnemy, enemyCount);
			// The sign flip puts students at +60 and enemies at -60 on x, keeping the slot's y so
			// the entrance is purely horizontal.
			var startPosition = new UnityEngine.Vector3(HideXPosition * (isEnemy ? -1 : 1), nextPosition.y, 0.0f);

			var obj = ResourceManager.GetSync<UnityEngine.GameObject>("Parts/QuestMiniCharacterParts", ScreenManager.CurrentScreen.CacheKey);
			var trans = obj.transform;
			trans.SetParent(parent);
			trans.localScale = UnityEngine.Vector3.one;
			trans.localRotation = UnityEngine.Quaternion.identity;
			trans.localPosition = startPosition;

			var characterParts = obj.GetComponent<QuestMiniCharacterParts>();
			characterParts.index = index;
			characterParts.isEnemy = isEnemy;
			characterParts.defaultPosition = nextPosition;
			// Students take their yokai slot from YoketsuPosition by the same index; enemies reuse
			// their normal slot.
			characterParts.defaultYoketsuPosition = isEnemy ? nextPosition : YoketsuPosition[index];
			characterParts.hidePosition = startPosition;
			characterParts.clickAction = clickAction;
			// Pooled objects may carry state from an earlier use, so ResetView clears tweens,
			// icons, effects and images before the caller binds data.
			characterParts.ResetView();

			return characterParts;
		}

		/// <summary>
		/// Binds a new model and refreshes every widget from it; isInAttack picks the AngryAura
		/// sprite instead of Normal. isEnemy is derived again from the model type here, so it can
		/// differ from the flag given to Create.
		/// </summary>
		public void UpdateView(Product.View.Model.IMiniCharacterInfo info, bool isInAttack = false)
		{
			this.info = info;
			this.characterImage.color = UnityEngine.Color.white;
			this.SetMiniCharaSprite(isInAttack ? Product.DM.CharacterExpressionType.AngryAura : Product.DM.CharacterExpressionType.Normal);

			this.isEnemy = this.info is Product.View.Model.EnemyInfo;
			
			if (this.isEnemy)
			{
				var buffInfos = info.BuffTypes;
				// Reuses existing icons in order and creates only what is missing; the else branch
				// updates the first entries and discards the surplus. For example, 3 icons and 1
				// buff update icon 0, then clear icons 2 and 1.
				if (this.iconParts.Count <= buffInfos.Count)
				{
					var count = 0;
					foreach (var buffInfo in buffInfos)
					{
						if (count < this.iconParts.Count)
						{
							this.iconParts[count].UpdateView(buffInfo.Key.ToEffectIconType(buffInfo.Value.IsBuff), buffInfo.Value.RemainingTurn);
						}
						else
						{
							this.iconParts.Add(QuestSkillEffectIconParts.Create(this.iconRoot, buffInfo.Key.ToEffectIconType(buffInfo.Value.IsBuff), QuestSkillEffectIconSize.MiniChara, buffInfo.Value.RemainingTurn));
						}
						
						count++;
					}
				}
				else
				{
					var count = 0;
					foreach (var buffInfo in buffInfos)
					{
						this.iconParts[count].UpdateView(buffInfo.Key.ToEffectIconType(buffInfo.Value.IsBuff), buffInfo.Value.RemainingTurn);
						count++;
					}

					// Removal runs from the end so that each RemoveAt leaves the lower indexes in
					// place.
					for (var hideNo = this.iconParts.Count - 1; hideNo >= count; --hideNo)
					{
						this.iconParts[hideNo].Clear();
						this.iconParts.RemoveAt(hideNo);
					}
				}
				
				// The bar jumps straight to the model's HP, and currentHp is set to match, so
				// Update has no gap to animate after a rebind.
				this.hp.gameObject.SetActive(true);
				this.hp.minValue = 0.0f;
				this.hp.maxValue = info.MaxHp;
				this.hp.value = info.Hp;
				this.currentHp = info.Hp;
				this.hpElapsedTime = 0.0f;
			}
			else
			{
				this.hp.gameObject.SetActive(false);
			}

			this.shadow.gameObject.SetActive(!this.isEnemy);

			// Only enemies can be tapped as targets, and only students show a shadow.
			this.characterButton.IsEnabled = this.isEnemy;

			this.targetIcon.gameObject.SetActive(false);

			// Restarts the breathing loop after the sprite change, which may have paused it.
			this.Idling();
		}

		/// <summary>
		/// Shows a pulsing marker only on the enemy whose index matches attackTargetIndex. Every
		/// other character stops its marker and restores the marker's base colour and scale, so
		/// calling this for all characters moves the marker.
		/// </summary>
		public void UpdateTargetIcon(int attackTargetIndex)
		{
			if (this.isEnemy && this.Index == attackTargetIndex)
			{
				if (this.tweens[(int) TweenType.TargetIcon] != null)
				{
					this.tweens[(int) TweenType.TargetIcon].CompleteImmediate();
					this.tweens[(int) TweenType.TargetIcon].SafeDestroy();
					this.tweens[(int) TweenType.TargetIcon] = null;
				}

				var colorAndScaleTweenConfig = new GoTweenConfig()
											   .setId(TweenId)
											   .onUpdate((tw) =>
															{
																// The integer part of elapsed / duration selects the
																// direction. For example, with duration 0.8 and
																// elapsed 1.0, 1.25 gives 1, which is odd, so ratio
																// = 1 - 0.2 / 0.8 = 0.75 and the marker heads back
																// toward full size and opacity.
																var ratio = (int) (tw.totalElapsedTime / tw.duration) % 2 == 0
																		? QuestMiniCharacterParts.LinearFunc(tw.totalElapsedTime % tw.duration, 0.0f, 1.0f, tw.duration)
																		: 1.0f - QuestMiniCharacterParts.LinearFunc(tw.totalElapsedTime % tw.duration, 0.0f, 1.0f, tw.duration);
																this.targetIcon.color = UnityEngine.Color.Lerp(TargetIconColorFrom, TargetIconColorTo, ratio);
																this.targetIcon.transform.localScale = UnityEngine.Vector3.Lerp(TargetIconScaleFrom, TargetIconScaleTo, ratio);
															});

				// -1 iterations loops the chain without end until a later call or ResetTween
				// destroys it.
				var iconTweenCollectionConfig = new GoTweenCollectionConfig().setId(TweenId).setIterations(-1, GoLoopType.PingPong);

				this.targetIcon.gameObject.SetActive(true);
				// Any earlier marker tween was finished and dropped above, so only one pulse runs
				// at a time.
				this.tweens[(int) TweenType.TargetIcon] = new GoTweenChain(iconTweenCollectionConfig).append(new GoTween(this.targetIcon, TargetIconDuration, colorAndScaleTweenConfig))
																									 .appendDelay(TargetIconPeriod);

				this.tweens[(int) TweenType.TargetIcon].play();
			}
			else
			{
				if (this.tweens[(int) TweenType.TargetIcon] != null)
				{
					this.tweens[(int) TweenType.TargetIcon].CompleteImmediate();
					this.tweens[(int) TweenType.TargetIcon].SafeDestroy();
					this.tweens[(int) TweenType.TargetIcon] = null;
				}

				this.targetIcon.gameObject.SetActive(false);
				this.targetIcon.color = TargetIconColorFrom;
				this.targetIcon.transform.localScale = TargetIconScaleFrom;
			}
		}

		/// <summary>
		/// Fades and slides the yokai image in from the right while moving the character to its
		/// yokai slot, all over 0.4 s. The sprite is loaded in onBegin, when the flow starts, and
		/// the character switches to NormalAura on completion.
		/// </summary>
		public void ShowYokai(Product.View.Model.YokaiCardInfo yokaiCardInfo)
		{
			this.tweens[(int) TweenType.Yokai].SafeDestroy();
			this.tweens[(int) TweenType.Yokai] = null;

			// A non-null yokai sprite is what Show, ShowImmediate and HideYokai check to decide
			// whether the yokai is out.
			var showTween = new GoTweenCollectionConfig()
							.setId(TweenId)
							.onBegin((tw) =>
										{
											this.yokaiImage.sprite = ResourceManager.GetSync<UnityEngine.Sprite>(yokaiCardInfo.MiniCharaAssetPath, ScreenManager.CurrentScreen.CacheKey);
										})
							.onComplete((tw) =>
										{
											tw.SafeDestroy();
											this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.NormalAura);
										});

			var tween = new GoTweenFlow(showTween)
						.insert(0.0f, this.yokaiImage.ColorFromTo(YokaiHideColor, YokaiShowColor, 0.4f, 0.0f, GoEaseType.QuartOut))
						.insert(0.0f, this.yokaiImage.transform.LocalMoveFromTo(YokaiHidePosition, YokaiShowPosition, 0.4f, GoEaseType.QuartOut))
						.insert(0.0f, this.transform.LocalMoveTo(this.defaultYoketsuPosition, 0.4f, GoEaseType.QuartOut));
			tween.play();

			this.tweens[(int) TweenType.Yokai] = tween;
		}

		/// <summary>
		/// Reverses ShowYokai. With no yokai sprite it resets the image at once and leaves the
		/// Yokai slot empty. Otherwise it animates out over 0.4 s back to defaultPosition and nulls
		/// the sprite only on completion.
		/// </summary>
		public void HideYokai()
		{
			this.tweens[(int) TweenType.Yokai].SafeDestroy();
			this.tweens[(int) TweenType.Yokai] = null;

			if (this.yokaiImage.sprite == null)
			{
				this.ResetYokai();
			}
			else
			{
				// The Normal sprite is set when the exit begins, and the yokai sprite stays until
				// the tween ends.
				var hideTween = new GoTweenCollectionConfig()
								.setId(TweenId)
								.onBegin((tw) =>
											{
												this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.Normal);
											})
								.onComplete((tw) =>
											{
												tw.SafeDestroy();
												this.yokaiImage.sprite = null;
											});

				var tween = new GoTweenFlow(hideTween)
							.insert(0.0f, this.yokaiImage.ColorTo(YokaiHideColor, 0.4f, 0.0f, GoEaseType.QuartOut))
							.insert(0.0f, this.yokaiImage.transform.LocalMoveTo(YokaiHidePosition, 0.4f, GoEaseType.QuartOut))
							.insert(0.0f, this.transform.LocalMoveTo(this.defaultPosition, 0.4f, GoEaseType.QuartOut));
				tween.play();

				this.tweens[(int) TweenType.Yokai] = tween;
			}
		}

		/// <summary>
		/// Resets the view before returning the object to the recycle pool, so nothing animates on
		/// a pooled object.
		/// </summary>
		public void Clear()
		{
			this.ResetView();
			ResourceManager.ReturnRecyclePool(this.gameObject);
		}

		/// <summary>
		/// Slides back to the slot matching the current yokai state: 0.4 s normally, or 0.05 s if
		/// already there, so the callback still arrives after a short tween.
		/// </summary>
		public AbstractGoTween Show(System.Action callback = null)
		{
			var next = this.isEnemy || this.yokaiImage.sprite == null ? this.defaultPosition : this.defaultYoketsuPosition;
			var time = this.transform.localPosition == next ? BreathPeriod : 0.4f;
			return this.transform.LocalMoveTo(next, time, GoEaseType.QuadOut, _ => callback.SafeInvoke());
		}

		/// <summary>
		/// Snaps to the slot without animating; a missing model or zero HP leaves the character
		/// where it is.
		/// </summary>
		public void ShowImmediate()
		{
			if (this.Info == null || this.Info.Hp == 0)
			{
				return;
			}

			this.transform.localPosition = this.isEnemy || this.yokaiImage.sprite == null ? this.defaultPosition : this.defaultYoketsuPosition;
		}

		/// <summary>
		/// Same timing rule as Show, but toward hidePosition.
		/// </summary>
		public AbstractGoTween Hide(System.Action callback)
		{
			var time = this.transform.localPosition == this.hidePosition ? BreathPeriod : 0.4f;
			return this.transform.LocalMoveTo(this.hidePosition, time, GoEaseType.QuadOut, _ => callback.SafeInvoke());
		}

		/// <summary>
		/// Lunges from the yokai-aware slot, holds for 0.3 s, then returns over 0.35 s, about 0.9 s
		/// in all. attackAction is passed as the callback of the lunge move. For a student at yokai
		/// slot 0 (-187, 67), the lunge target is (-307, 67).
		/// </summary>
		public AbstractGoTween Attack(System.Action attackAction = null, System.Action endCallback = null)
		{
			var defaultPosition = this.defaultYoketsuPosition;
			var attackPosition = defaultPosition + (float) (this.isEnemy ? 1 : -1) * AttackAddPosition;
			System.Action<AbstractGoTween> onBeginCallback = null;
			System.Action<AbstractGoTween> onCompleteCallback = _ => endCallback.SafeInvoke();

			// Built before the chain so that, for students, a begin handler can switch back to
			// NormalAura as the return starts.
			var backTween = this.transform.LocalMoveFromTo(attackPosition, defaultPosition, 0.35f, GoEaseType.CubicOut);

			// Students show AngryAura for the lunge and resume idling at the end. Enemies keep
			// their sprite, and their begin callback stays null.
			if (this.isEnemy == false)
			{
				onBeginCallback = _ => this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.AngryAura);
				backTween.setOnBeginHandler(_ => this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.NormalAura));
				onCompleteCallback += _ => this.Idling();
			}
			
			var collectionConfig = new GoTweenCollectionConfig()
								   .setId(TweenId)
								   .onBegin(onBeginCallback)
								   .onComplete(onCompleteCallback);

			return new GoTweenChain(collectionConfig)
				   .append(this.transform.LocalMoveFromTo(defaultPosition, attackPosition, 0.25f, GoEaseType.QuartOut, tw => attackAction.SafeInvoke()))
				   .appendDelay(BreathScaleDuration)
				   .append(backTween);
		}

		/// <summary>
		/// Plays an optional hit effect and then runs the shared Damage sequence, always as a hit.
		/// A student that survives returns to NormalAura and idles before the caller's callback.
		/// </summary>
		public AbstractGoTween StudentDamage(string effectAssetPath, int damage, bool isCritical, bool isDead, System.Action callback)
		{
			Product.UI.Effect.AnimationEffect effect = null;
			if (string.IsNullOrEmpty(effectAssetPath) == false)
			{
				effect = new Product.UI.Effect.AnimationEffect(effectAssetPath, ScreenManager.CurrentScreen.CacheKey, 1, true);
			}

			System.Action onDamageCallback =
					() =>
					{
						if (isDead == false)
						{
							this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.NormalAura);
							this.Idling();
						}

						callback.SafeInvoke();
					};

			return this.Damage(effect, damage, isCritical, true, onDamageCallback);
		}

		/// <summary>
		/// A miss plays no effect. On a hit, a null effectInfo falls back to the built-in attack
		/// animation, while an effectInfo with an empty path plays nothing.
		/// </summary>
		public AbstractGoTween EnemyDamage(Product.View.Model.SkillEffectInfo effectInfo, int damage, bool isCritical, bool isHit, System.Action callback)
		{
			Product.UI.Effect.AnimationEffect effect = null;
			if (isHit)
			{
				if (effectInfo != null)
				{
					if (string.IsNullOrEmpty(effectInfo.AssetPath) == false)
					{
						effect = new Product.UI.Effect.AnimationEffect(effectInfo.AssetPath, ScreenManager.CurrentScreen.CacheKey, 1, true);
					}
				}
				else
				{
					effect = new Product.UI.Effect.AnimationEffect("anim_quest|Attack", ScreenManager.CurrentScreen.CacheKey, 1, true);
				}
			}

			return this.Damage(effect, damage, isCritical, isHit, callback);
		}

		/// <summary>
		/// EnemyHeal takes a raw path and StudentHeal takes an effectInfo; both treat an empty path
		/// as no effect and share Heal.
		/// </summary>
		public AbstractGoTween EnemyHeal(string effectAssetPath, int repair, System.Action callback)
		{
			Product.UI.Effect.AnimationEffect effect = null;
			if (string.IsNullOrEmpty(effectAssetPath) == false)
			{
				effect = new Product.UI.Effect.AnimationEffect(effectAssetPath, ScreenManager.CurrentScreen.CacheKey, 1, true);
			}

			return this.Heal(effect, repair, callback);
		}

		public AbstractGoTween StudentHeal(Product.View.Model.SkillEffectInfo effectInfo, int repair, System.Action callback)
		{
			Product.UI.Effect.AnimationEffect effect = null;
			if (effectInfo != null && string.IsNullOrEmpty(effectInfo.AssetPath) == false)
			{
				effect = new Product.UI.Effect.AnimationEffect(effectInfo.AssetPath, ScreenManager.CurrentScreen.CacheKey, 1, true);
			}

			return this.Heal(effect, repair, callback);
		}

		/// <summary>
		/// Shows a TP number and an optional effect for 0.5 s. Unlike Heal, it never touches the HP
		/// bar.
		/// </summary>
		public AbstractGoTween RepairTp(Product.View.Model.SkillEffectInfo effectInfo, int repair, System.Action callback)
		{
			Product.UI.Effect.AnimationEffect effect = null;
			if (effectInfo != null && string.IsNullOrEmpty(effectInfo.AssetPath) == false)
			{
				effect = new Product.UI.Effect.AnimationEffect(effectInfo.AssetPath, ScreenManager.CurrentScreen.CacheKey, 1, true);
			}

			var textParts = this.GetEffectValueTextParts(QuestEffectValueTextParts.EffectType.RepairTp, repair);

			var waitConfig = new GoTweenConfig().setId(TweenId);
			var tweenConfig = new GoTweenCollectionConfig()
							  .setId(TweenId)
							  .onBegin((tw) =>
										{
											if (effect == null)
											{
												return;
											}

											effect.Initialize(this.effectRoot);
											effect.Play("default");
											this.effects.Add(effect);
										})
							  .onComplete((tw) => callback.SafeInvoke());
			// The 0.5 s dummy tween on this component fixes the minimum length of the flow, so the
			// callback waits for it even when the text animation is shorter.
			return new GoTweenFlow(tweenConfig)
				   .insert(0.0f, new GoTween(this, 0.5f, waitConfig))
				   .insert(0.0f, textParts.CreateTextAnimation());
		}

		/// <summary>
		/// Enemies just fade out their canvas group over 0.5 s. A student first finishes any
		/// knockback, then either leaves the field when nextCharaInfo is null or swaps in the next
		/// character.
		/// </summary>
		public AbstractGoTween Dead(Product.View.Model.IMiniCharacterInfo nextCharaInfo, System.Action callback)
		{
			if (this.isEnemy)
			{
				// The fade leaves the character in its slot; ResetView, reached through Clear,
				// restores alpha to 1.
				return this.canvasGroup.FadeTo(0.0f, 0.5f, GoEaseType.Linear, tw => callback.SafeInvoke());
			}

			if (this.tweens[(int) TweenType.Damage] != null)
			{
				this.tweens[(int) TweenType.Damage].CompleteImmediate();
			}

			this.tweens[(int) TweenType.Damage].SafeDestroy();
			this.tweens[(int) TweenType.Damage] = null;
			if (nextCharaInfo == null)
			{
				return this.Hide(() =>
								 {
									 this.ResetYokai();
									 callback.SafeInvoke();
								 });
			}

			var config = new GoTweenCollectionConfig()
						 .setId(TweenId)
						 .onBegin((tw) => this.info = nextCharaInfo);
			// Hide rebinds the view with UpdateView, as in an attack, once the old character is
			// off slot. Show is built now, so its target and duration come from the current
			// position and yokai sprite, chosen before Hide moves anything.
			return new GoTweenChain(config)
				   .append(this.Hide(() => this.UpdateView(nextCharaInfo, true)))
				   .appendDelay(0.25f)
				   .append(this.Show(callback));

		}

		/// <summary>
		/// Like Attack but with the plain Angry and Normal sprites and a 0.7 s hold. It measures
		/// the lunge from wherever the character stands now instead of a stored slot.
		/// </summary>
		public AbstractGoTween UseSkill(System.Action skillAction, System.Action endCallback)
		{
			var baseTransform = this.transform;
			var defaultPosition = baseTransform.localPosition;
			var attackPosition = defaultPosition + (float) (this.isEnemy ? 1 : -1) * AttackAddPosition;
			System.Action<AbstractGoTween> onBeginCallback = null;
			System.Action<AbstractGoTween> onCompleteCallback = _ => endCallback.SafeInvoke();

			var backTween = baseTransform.LocalMoveFromTo(attackPosition, defaultPosition, 0.35f, GoEaseType.CubicOut);

			if (this.isEnemy == false)
			{
				onBeginCallback = _ => this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.Angry);
				backTween.setOnBeginHandler(_ => this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.Normal));
				onCompleteCallback += _ => this.Idling();
			}

			var collectionConfig = new GoTweenCollectionConfig()
								   .setId(TweenId)
								   .onBegin(onBeginCallback)
								   .onComplete(onCompleteCallback);

			return new GoTweenChain(collectionConfig)
				   .append(baseTransform.LocalMoveFromTo(defaultPosition, attackPosition, 0.25f, GoEaseType.QuartOut, tw => skillAction.SafeInvoke()))
				   .appendDelay(0.7f)
				   .append(backTween);
		}

		/// <summary>
		/// EnemyAdd takes a raw effect path and StudentAdd takes an effectInfo; both build an
		/// optional effect and share AddSkillEffect.
		/// </summary>
		public AbstractGoTween AddSkillEffectEnemy(string effectAssetPath, Product.DM.QuestSkillEffectResultType effectType, bool isBuff, int remainTurn, System.Action callback)
		{
			Product.UI.Effect.AnimationEffect effect = null;
			if (string.IsNullOrEmpty(effectAssetPath) == false)
			{
				effect = new Product.UI.Effect.AnimationEffect(effectAssetPath, ScreenManager.CurrentScreen.CacheKey, 1, true);
			}

			return this.AddSkillEffect(effect, effectType, isBuff, remainTurn, callback);
		}

		public AbstractGoTween AddSkillEffectStudent(Product.View.Model.SkillEffectInfo effectInfo, Product.DM.QuestSkillEffectResultType effectType, bool isBuff, int remainTurn, System.Action callback)
		{
			Product.UI.Effect.AnimationEffect effect = null;
			if (effectInfo != null && string.IsNullOrEmpty(effectInfo.AssetPath) == false)
			{
				effect = new Product.UI.Effect.AnimationEffect(effectInfo.AssetPath, ScreenManager.CurrentScreen.CacheKey, 1, true);
			}

			return this.AddSkillEffect(effect, effectType, isBuff, remainTurn, callback);
		}

		/// <summary>
		/// The two overloads map their argument to an icon type in different ways, then share
		/// GetRemoveSkillEffect.
		/// </summary>
		public AbstractGoTween RemoveSkillEffect(Product.DM.QuestSkillEffectResultType effectType, bool isBuff, System.Action callback)
		{
			return this.GetRemoveSkillEffect(effectType.ToIconType(isBuff), callback);
		}
		
		public AbstractGoTween RemoveSkillEffect(Product.DM.BattleBuffType buffType, System.Action callback)
		{
			return this.GetRemoveSkillEffect(buffType.ToEffectIconWrapType(), callback);
		}

		/// <summary>
		/// For enemies, hides the first icon of the given type, then clears it and drops it from
		/// iconParts. For students the flow is empty, so only the callback runs.
		/// </summary>
		private AbstractGoTween GetRemoveSkillEffect(QuestSkillEffectIcon iconType, System.Action callback)
		{
			var config = new GoTweenCollectionConfig()
						 .setId(TweenId)
						 .onComplete((tw) => callback.SafeInvoke());

			var flow = new GoTweenFlow(config);
			if (this.isEnemy)
			{
				var parts = this.iconParts.FirstOrDefault(p => p.IsIconType(iconType));
				flow.insert(0.0f, parts.Hide(() =>
												{
													parts.Clear();
													this.iconParts.Remove(parts);
												}));
			}
			
			return flow;
		}
		
		/// <summary>
		/// Runs as a coroutine so the delay can stagger characters; StartCoroutine needs this
		/// object to be active.
		/// </summary>
		public void GameClear(float delay, bool isJump)
		{
			this.StartCoroutine(this.PlayGameClear(delay, isJump));
		}

		/// <summary>
		/// Switches to the Happy sprite, which pauses the idle loop. Jumping characters then loop a
		/// pop-and-hop flow forever, and the rest go back to idling, which resumes the paused loop.
		/// </summary>
		private System.Collections.IEnumerator PlayGameClear(float delay, bool isJump)
		{
			yield return new UnityEngine.WaitForSeconds(delay);

			this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.Happy);

			if (isJump)
			{
				var trans = this.transform;
				var startPos = trans.localPosition;
				var endPos = trans.localPosition;
				endPos.y += 50.0f;
				var shadowPos = this.shadow.position;
				// The rise and the fall each take 0.21 s, so a hop lasts 0.42 s of the 0.92 s jump
				// tween and the rest is spent standing.
				var halfTime = 0.21f;
				var easeFunc = GoTweenUtils.easeFunctionForType(GoEaseType.QuintIn);
				var jumpTween = new GoTweenConfig()
								.onBegin(_ => { trans.localPosition = startPos; })
								.onUpdate(tw =>
											{
												const float GameClearTime = 1.07f;
												// Subtracts whole finished iterations to get the
												// time within the current hop.
												var time = tw.totalElapsedTime - (tw.completedIterations * GameClearTime);
												if (time > 0.42f)
												{
													trans.localPosition = startPos;
													this.shadow.position = shadowPos;
													this.shadow.localScale = UnityEngine.Vector3.one;
												}
												else if (time > halfTime)
												{
													// The fall is eased with QuintIn. For example, at
													// time 0.315, t = 0.105 and ease = 0.5^5 = 0.03125,
													// so the character is still about 48.4 units above
													// the start.
													var t = time - halfTime;
													var ease = easeFunc(t, 0.0f, 1.0f, halfTime);
													trans.localPosition = UnityEngine.Vector3.Lerp(endPos, startPos, ease);
													this.shadow.localScale = UnityEngine.Vector3.Lerp(ViewConst.QuestCharacterAnimation.GameClearShadowScale, UnityEngine.Vector3.one, ease);
												}
												else
												{
													var ratio = time / halfTime;
													trans.localPosition = UnityEngine.Vector3.Lerp(startPos, endPos, ratio);
													this.shadow.localScale = UnityEngine.Vector3.Lerp(UnityEngine.Vector3.one, ViewConst.QuestCharacterAnimation.GameClearShadowScale, ratio);
												}

												// Pins the shadow's world position every frame so it
												// stays on the ground while the parent transform
												// hops.
												this.shadow.position = shadowPos;
											});

				// Clears any leftover breath scale so the pop starts from 1.
				this.CachedImageTransform.localScale = UnityEngine.Vector3.one;

				// -1 iterations repeats the pop-and-hop flow until ResetTween or ResetView
				// destroys it.
				var flowConfig = new GoTweenCollectionConfig().setIterations(-1).setId(TweenId);
				var flow = new GoTweenFlow(flowConfig);
				flow.insert(0.0f, this.CachedImageTransform.LocalScaleFromTo(UnityEngine.Vector3.one, ViewConst.QuestCharacterAnimation.GameClearScale, 0.15f, GoEaseType.QuadOut));
				// The hop starts at 0.2 s, after the scale pop (0 to 0.15 s) and its 0.105 s
				// settle (from 0.15 s) are under way.
				flow.insert(0.2f, new GoTween(trans, 0.91999996f, jumpTween));
				flow.insert(0.15f, this.CachedImageTransform.LocalScaleFromTo(ViewConst.QuestCharacterAnimation.GameClearScale, UnityEngine.Vector3.one, halfTime*0.5f, GoEaseType.QuadOut));

				this.tweens[(int) TweenType.GameClear] = flow;

				flow.play();
			}
			else
			{
				this.Idling();
			}
		}

		/// <summary>
		/// A paused loop, left by SetMiniCharaSprite, is rewound and resumed rather than rebuilt.
		/// Any other existing loop is destroyed and replaced, so only one breathing tween ever
		/// runs.
		/// </summary>
		private void Idling()
		{
			if (this.tweens[(int) TweenType.Idling] != null)
			{
				if (this.tweens[(int) TweenType.Idling].state == GoTweenState.Paused)
				{
					this.tweens[(int) TweenType.Idling].goToAndPlay(0.0f);
					return;
				}
				else
				{
					this.tweens[(int) TweenType.Idling].destroy();
					this.tweens[(int) TweenType.Idling] = null;
				}
			}

			// One breath lasts 0.3 s up to 1.01, a 0.05 s pause, 0.3 s down to 0.985 and another
			// 0.05 s pause: a 0.7 s cycle repeated without end.
			var config = new GoTweenCollectionConfig().setId(TweenId).setIterations(-1);
			this.tweens[(int) TweenType.Idling] = new GoTweenChain(config)
												  .append(this.characterImage.transform.LocalScaleFromTo(NormalScale, BreathScale, BreathScaleDuration, GoEaseType.QuadInOut))
												  .appendDelay(BreathPeriod)
												  .append(this.characterImage.transform.LocalScaleFromTo(BreathScale, NormalScale, BreathScaleDuration, GoEaseType.QuadInOut))
												  .appendDelay(BreathPeriod);
			this.tweens[(int) TweenType.Idling].play();
		}

		/// <summary>
		/// Takes a number label from the cache and centres it on effectValueRoot. Passing false to
		/// SetParent keeps local values, and the anchored position is then zeroed explicitly.
		/// </summary>
		private QuestEffectValueTextParts GetEffectValueTextParts(QuestEffectValueTextParts.EffectType effectTextType, int effectValue)
		{
			var obj = ResourceManager.GetSync<UnityEngine.GameObject>("Parts/Quest/QuestEffectValueTextParts", ScreenManager.CurrentScreen.CacheKey);
			var trans = obj.transform;
			trans.SetParent(this.effectValueRoot, false);
			trans.localScale = UnityEngine.Vector3.one;
			trans.localRotation = UnityEngine.Quaternion.identity;
			(trans as UnityEngine.RectTransform).anchoredPosition = UnityEngine.Vector2.zero;

			var textParts = obj.GetComponent<QuestEffectValueTextParts>();
			textParts.Initialize(effectTextType, effectValue);
			return textParts;
		}

		/// <summary>
		/// Shared hit sequence. It finishes any running knockback, then runs a 0.5 s wait, the
		/// number text and a new knockback together, and calls the callback when the wait ends.
		/// </summary>
		private AbstractGoTween Damage(Product.UI.Effect.AnimationEffect effect, int damage, bool isCritical, bool isHit, System.Action callback)
		{
			if (this.tweens[(int) TweenType.Damage] != null)
			{
				this.tweens[(int) TweenType.Damage].CompleteImmediate();
			}

			this.tweens[(int) TweenType.Damage].SafeDestroy();
			this.tweens[(int) TweenType.Damage] = null;

			var waitConfig = new GoTweenConfig()
							 .setId(TweenId)
							 .onComplete(tw => callback.SafeInvoke());

			// For enemies the HP target drops when the flow begins, floored at the bar minimum.
			// For example, currentHp 30 and damage 50 give max(0, -20) = 0, and Update then eases
			// the bar down.
			if (this.isEnemy)
			{
				waitConfig.onBegin(tw =>
									{
										this.hpElapsedTime = 0.0f;
										this.currentHp = UnityEngine.Mathf.Max((int) this.hp.minValue, this.currentHp - damage);
									});
			}

			var sePath = ViewConst.GetAssetBundlePath("quest_sound", "se_quest_005");
			var effectTextType = QuestEffectValueTextParts.EffectType.Damage;

			// Critical is checked first, so a critical that is also flagged as a miss still shows
			// as critical. A miss has an empty sound path and the Miss label.
			if (isCritical)
			{
				sePath = ViewConst.GetAssetBundlePath("quest_sound", "se_quest_006");
				effectTextType = QuestEffectValueTextParts.EffectType.CriticalDamage;
			}
			else if (isHit == false)
			{
				sePath = string.Empty;
				effectTextType = QuestEffectValueTextParts.EffectType.Miss;
			}

			var textParts = this.GetEffectValueTextParts(effectTextType, damage);
			var tweenConfig = new GoTweenCollectionConfig()
							  .setId(TweenId)
							  .onBegin(tw =>
										{
											if (effect != null)
											{
												effect.Initialize(this.effectRoot);
												if (this.isEnemy)
												{
													// Lifts the effect to about the middle of the
													// sprite. Enemies get an x scale of -1, which
													// mirrors the effect horizontally.
													effect.TransformSetting(new UnityEngine.Vector2(0.0f, this.characterImage.preferredHeight / 2.0f - 10.0f), new UnityEngine.Vector3(-1.0f, 1.0f, 1.0f));
												}
												else
												{
													effect.TransformSetting(new UnityEngine.Vector2(0.0f, this.characterImage.preferredHeight / 2.0f - 10.0f));
												}

												effect.Play("Default");
												this.effects.Add(effect);
											}

											SoundManager.PlaySe(sePath, ScreenManager.CurrentScreen.CacheKey, false);
										});

			// DamageAnim's completion snaps the character to defaultYoketsuPosition, so a
			// knockback interrupted by CompleteImmediate still lands on the slot.
			return new GoTweenFlow(tweenConfig)
				   .insert(0.0f, new GoTween(this, 0.5f, waitConfig))
				   .insert(0.0f, textParts.CreateTextAnimation())
				   .insert(0.0f, this.DamageAnim(tw => this.transform.localPosition = this.defaultYoketsuPosition));
		}

		/// <summary>
		/// Builds the knockback and stores it in the Damage slot, so the next Damage or Dead call
		/// can finish it first.
		/// </summary>
		private AbstractGoTween DamageAnim(System.Action<AbstractGoTween> onCompleteCallback)
		{
			var baseTransform = this.transform;
			var defaultPosition = baseTransform.localPosition;
			// The knockback sign is the reverse of the lunge sign in Attack: students move by
			// +DamageKnockback and enemies by -DamageKnockback.
			var attackPosition = defaultPosition + (float) (this.isEnemy ? -1 : 1) * ViewConst.QuestCharacterAnimation.DamageKnockback;
			System.Action<AbstractGoTween> onBeginCallback = null;

			// Only students switch to the Damage sprite, which also pauses their idle loop.
			if (this.isEnemy == false)
			{
				onBeginCallback = _ => this.SetMiniCharaSprite(Product.DM.CharacterExpressionType.Damage);
			}

			var collectionConfig = new GoTweenCollectionConfig()
								   .setId(TweenId)
								   .onBegin(onBeginCallback)
								   .onComplete(onCompleteCallback);

			this.tweens[(int) TweenType.Damage] = new GoTweenFlow(collectionConfig)
												  .insert(0.0f, baseTransform.LocalMoveTo(attackPosition, 0.5f, GoEaseType.Punch))
												  .insert(0.0f, this.CachedImageTransform
																	.Shake(ViewConst.QuestCharacterAnimation.DamageShakeMagnitude, GoShakeType.Position, 1, true, 0.35f, GoEaseType.Linear));

			return this.tweens[(int) TweenType.Damage];
		}

		/// <summary>
		/// Shows the heal number and an optional effect for 0.5 s. For enemies it also animates the
		/// bar itself along a QuartInOut curve, from the bar's value at call time to the capped
		/// target.
		/// </summary>
		private AbstractGoTween Heal(Product.UI.Effect.AnimationEffect effect, int repair, System.Action callback)
		{
			var textParts = this.GetEffectValueTextParts(QuestEffectValueTextParts.EffectType.RepairHp, repair);

			var waitConfig = new GoTweenConfig().setId(TweenId);
			var tweenConfig = new GoTweenCollectionConfig()
							  .setId(TweenId)
							  .setIterations(1)
							  .onBegin(tw =>
										{
											if (effect == null)
											{
												return;
											}

											effect.Initialize(this.effectRoot);
											effect.Play("default");
											this.effects.Add(effect);
										})
							  .onComplete(tw => callback.SafeInvoke());

			if (this.isEnemy)
			{
				var start = this.hp.value;
				// Heal animates the bar and raises currentHp when it begins, so a later Damage
				// lowers HP from the healed value.
				var end = UnityEngine.Mathf.Min((int) this.hp.maxValue, this.currentHp + repair);
				// For example, with max 100, currentHp 90 and repair 30, end = min(100, 120) =
				// 100.
				var easeFunc = GoTweenUtils.easeFunctionForType(GoEaseType.QuartInOut);
				waitConfig.onBegin(tw =>
									{
										this.hpElapsedTime = 0.0f;
										this.currentHp = end;
									});
				waitConfig.onUpdate(tw =>
									{
										// totalElapsedTime over totalDuration runs from 0 to 1
										// across the 0.5 s wait.
										var ratio = easeFunc(tw.totalElapsedTime, 0.0f, 1.0f, tw.totalDuration);
										this.hp.value = UnityEngine.Mathf.Lerp(start, end, ratio);
									});
			}

			return new GoTweenFlow(tweenConfig)
				   .insert(0.0f, new GoTween(this, 0.5f, waitConfig))
				   .insert(0.0f, textParts.CreateTextAnimation());
		}

		/// <summary>
		/// For an enemy that lacks this icon type, creates the icon and plays its show animation.
		/// Otherwise a 0.35 s empty tween keeps the flow from being zero length, so the callback
		/// still waits.
		/// </summary>
		private AbstractGoTween AddSkillEffect(Product.UI.Effect.AnimationEffect effect, Product.DM.QuestSkillEffectResultType effectType, bool isBuff, int remainTurn, System.Action callback)
		{
			var config = new GoTweenCollectionConfig()
						 .setId(TweenId)
						 .onBegin((tw) =>
									{
										if (effect != null)
										{
											effect.Initialize(this.effectRoot);
											effect.Play("default");
											this.effects.Add(effect);
										}
									})
						 .onComplete((tw) => callback.SafeInvoke());

			var flow = new GoTweenFlow(config);

			var iconType = effectType.ToIconType(isBuff);
			// Duplicate types are not stacked; an icon already present stays as it is and its turn
			// count is not changed here.
			if (this.isEnemy && this.iconParts.Any(c => c.IsIconType(iconType)) == false)
			{
				var iconParts = QuestSkillEffectIconParts.Create(this.iconRoot, iconType, QuestSkillEffectIconSize.MiniChara, remainTurn);
				this.iconParts.Add(iconParts);
				flow.insert(0.0f, iconParts.Show());
			}
			else
			{
				flow.insert(0.0f, new GoTween(this, 0.35f, new GoTweenConfig()));
			}

			return flow;
		}

		/// <summary>
		/// Returns the view to a blank pooled state. It stops every tween, hides HP and marker,
		/// makes the sprite transparent and empty, disables clicking, hides the yokai, and disposes
		/// icons and effects.
		/// </summary>
		private void ResetView()
		{
			this.ResetTween();

			this.hp.gameObject.SetActive(false);

			// Color.clear makes the image transparent until UpdateView sets it back to white.
			this.characterImage.color = UnityEngine.Color.clear;
			this.characterImage.sprite = null;
			this.canvasGroup.alpha = 1.0f;

			this.targetIcon.gameObject.SetActive(false);
			this.targetIcon.color = TargetIconColorFrom;
			this.targetIcon.transform.localScale = TargetIconScaleFrom;

			this.characterButton.IsEnabled = false;

			this.cachedImageTransform = null;

			this.ResetYokai();

			for (var i = 0; i < this.iconParts.Count; ++i)
			{
				this.iconParts[i].Clear();
			}

			this.iconParts.Clear();

			// Disposing here stops effects that Update would otherwise keep stepping.
			if (this.effects.Count > 0)
			{
				this.effects.ForEach(ef => ef.Dispose());
			}

			this.effects.Clear();
		}

		/// <summary>
		/// Puts the yokai image back into its hidden pose: no sprite, zero alpha, off to the right.
		/// </summary>
		private void ResetYokai()
		{
			this.yokaiImage.sprite = null;
			this.yokaiImage.color = YokaiHideColor;
			this.yokaiImage.transform.localPosition = YokaiHidePosition;
		}

		/// <summary>
		/// Loads the sprite for an expression through the bound info, which must not be null. It
		/// pauses idling for any expression other than Normal or NormalAura, and moves the shadow
		/// to match the pose.
		/// </summary>
		private void SetMiniCharaSprite(Product.DM.CharacterExpressionType expressionType)
		{
			if (expressionType != Product.DM.CharacterExpressionType.Normal && expressionType != Product.DM.CharacterExpressionType.NormalAura)
			{
				if (this.tweens[(int) TweenType.Idling] != null)
				{
					this.tweens[(int) TweenType.Idling].pause();
					// Resets this object's root scale; the idle breathing scales the character
					// image transform.
					this.transform.localScale = UnityEngine.Vector3.one;
				}
			}

			this.characterImage.sprite = ResourceManager.GetSync<UnityEngine.Sprite>(this.info.GetMiniAssetPath(expressionType), ScreenManager.CurrentScreen.CacheKey);

			// Expressions with no case here leave the shadow where it was.
			switch (expressionType)
			{
			case Product.DM.CharacterExpressionType.Normal:
			case Product.DM.CharacterExpressionType.Happy:
			case Product.DM.CharacterExpressionType.NormalAura:
				this.shadow.anchoredPosition = ViewConst.QuestCharacterAnimation.ShadowIdlingPosition;
				break;
			case Product.DM.CharacterExpressionType.Angry:
			case Product.DM.CharacterExpressionType.AngryAura:
				this.shadow.anchoredPosition = ViewConst.QuestCharacterAnimation.ShadowAttackPosition;
				break;
			case Product.DM.CharacterExpressionType.Damage:
				this.shadow.anchoredPosition = ViewConst.QuestCharacterAnimation.ShadowDamagePosition;
				break;
			}
		}

		/// <summary>
		/// The enemy table is looked up first by count, then by index; the student table by index
		/// alone.
		/// </summary>
		private static UnityEngine.Vector3 GetPosition(int index, bool isEnemy, int enemyCount)
		{
			return isEnemy ? EnemyPosition[enemyCount][index] : StudentPosition[index];
		}
	}
}

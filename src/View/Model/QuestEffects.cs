/*
 * Sequences quest effects in array order, grouping consecutive effects that share a
 * QuestEffectGroup. Within a group, the next effect may start once the current one is done or its
 * wait time has passed, and every effect of the group keeps receiving Update. Moving into a
 * different group waits until every effect of the current group is done or over its maximum
 * duration. Play must be called before Update does anything, and Clear clears every effect and
 * then runs the callback.
 */
using Product.View.Parts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Product.View.Model
{
	/// <summary>
	/// クエストでの演出を扱うクラスです。
	/// </summary>
	public sealed class QuestEffects
	{
		#region Member

		/// <summary>全ての演出が終了したら呼び出す終了時のコールバック</summary>
		Action clearCallback;

		/// <summary>存在する演出群</summary>
		AbsQuestEffect[] effects;

		/// <summary>演出群のグループが変わるまでの間、現在再生されている演出群</summary>
		IList<AbsQuestEffect> currentGroupEffects;

		/// <summary>現在再生されているグループ</summary>
		QuestEffectGroup currentEffectGroup;

		/// <summary>現在のエフェクトIndex</summary>
		int index;

		/// <summary>経過時間</summary>
		float elapsedTime;

		#endregion

		#region Property

		/// <summary>現在のエフェクト</summary>
		public AbsQuestEffect CurrentEffect
		{
			get
			{
				// Null once the index has run past the last effect.
				return effects.Length <= index ? null : effects[index];
			}
		}

		/// <summary>エフェクトが再生されているか</summary>
		public bool IsPlaying { get; private set; }

		/// <summary>全ての演出が終了したか</summary>
		public bool IsDone
		{
			get
			{
				// True when every effect reports done, even if the sequence has not stepped
				// through them all.
				return effects.All(e => e.IsDone) || effects.Length <= index;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// クエストでの演出を扱うクラスを初期化します。
		/// </summary>
		/// <param name="effects">クエストで使用する演出</param>
		public QuestEffects(Action clearCallback, params AbsQuestEffect[] effects) : this(effects)
		{
			this.clearCallback = clearCallback;
		}

		/// <summary>
		/// クエストでの演出を扱うクラスを初期化します。
		/// </summary>
		/// <param name="effects">クエストで使用する演出</param>
		public QuestEffects(params AbsQuestEffect[] effects)
		{
			this.effects = effects;
			currentGroupEffects = new List<AbsQuestEffect>();
			this.IsPlaying = false;
		}

		#endregion

		#region Method

		/// <summary>
		/// クエストでの演出の再生を開始します。
		/// </summary>
		public void Play()
		{
			// Calling Play a second time while playing has no effect.
			if (IsPlaying)
			{
				return;
			}

			AbsQuestEffect effect = this.CurrentEffect;

			if (effect == null)
			{
				return;
			}

			effect.Play();
			currentGroupEffects.Add(effect);
			currentEffectGroup = effect.Group;
			this.IsPlaying = true;
			// Play starts the effect at the current index and then resets the index to 0.
			this.index = 0;
		}

		/// <summary>
		/// クエストでの演出を更新します。
		/// </summary>
		public void Update(float deltaTime)
		{
			// Nothing advances until Play has started the sequence.
			if (IsDone || !IsPlaying)
			{
				return;
			}

			// グループ内のエフェクトの更新を行う
			currentGroupEffects.ForEach(e => e.Update(deltaTime));

			AbsQuestEffect effect = effects[index];

			// エフェクトの再生が終了していない場合
			if (!effect.IsDone)
			{
				// A negative WaitDuration means the next effect waits until this one is done.
				if (effect.WaitDuration < 0)
				{
					return;
				}
				else
				{
					elapsedTime += deltaTime;

					// まだ待機時間が経過しない
					if(elapsedTime < effect.WaitDuration)
					{
						return;
					}
				}
			}

			// 有効なエフェクトはすでに終了している、もしくは指定時間をオーバーしている
			bool isNeedClearGroup = currentGroupEffects.All(e => e.IsDone || e.IsOverMaxDuration);

			// 次のエフェクトでグループが変わる
			// かつ
			// 現在のグループで呼び出されているエフェクトが再生終了していない
			if (index + 1 < effects.Length && effects[index + 1].Group != currentEffectGroup && !isNeedClearGroup)
			{
				return;
			}

			NextEffectPlay(isNeedClearGroup);
		}

		public void Clear()
		{
			effects.ForEach(e => e.Clear());
			clearCallback.SafeInvoke();
		}

		/// <summary>
		/// 次のエフェクトの再生を開始する。
		/// </summary>
		void NextEffectPlay(bool isNeedClearGroup)
		{
			// The wait timer restarts for each newly current effect.
			index += 1;
			elapsedTime = 0.0f;

			if (effects.Length <= index)
			{
				// Running past the end stops playback without clearing the current group.
				IsPlaying = false;
				return;
			}

			if (isNeedClearGroup)
			{
				// The group list is kept when effects in it are still running, so they go on
				// receiving Update alongside the new one.
				currentGroupEffects.Clear();
			}

			effects[index].Play();
			currentGroupEffects.Add(effects[index]);
			currentEffectGroup = effects[index].Group;
		}

		#endregion
	}
}

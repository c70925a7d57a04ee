/*
 * Base for one quest-screen effect. A subclass fills the shared tweens list in Play. Callers then
 * poll WaitDuration and IsDone, pass elapsed time through Update, and finish with Clear, which
 * completes and destroys every collected tween. The elapsed time is used only for the
 * IsOverMaxDuration timeout.
 */
using System.Collections.Generic;
using Product.View.Parts;

namespace Product.View.Model
{
	public abstract class AbsQuestEffect
	{
		protected QuestCharacterParts charaParts;
		protected QuestHudParts hudParts;
		protected QuestModel model;

		protected IList<AbstractGoTween> tweens = new List<AbstractGoTween> ();

		float timeSinceStartEffect = 0f;

		protected AbsQuestEffect (QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model)
		{
			this.charaParts = charaParts;
			this.hudParts = hudParts;
			this.model = model;
		}

		/// <summary>
		/// このエフェクトが属するグループを返す
		/// outQuest.md の サンプルでは 攻撃~バフデバフ は同じグループに属する
		/// </summary>
		public virtual QuestEffectGroup Group{
			get { return QuestEffectGroup.Other; }
		}

		/// <summary>
		/// 単一コマンド群で、Update() を何秒呼び出せば終わるか
		/// </summary>
		public virtual float WaitDuration{
			get {
				return -1;
			}
		}

		/// <summary>
		/// 単一コマンド群が処理を終えたか
		/// </summary>
		public virtual bool IsDone{
			get {
				return true;
			}
		}

		/// <summary>
		/// WaitDurationが規定値より大きくなり過ぎた場合
		/// </summary>
		public bool IsOverMaxDuration{
			get {
				// A negative MaxDuration, as in this base, turns the timeout off. With MaxDuration
				// 5, Update calls that add up to 5.0 seconds make this true.
				return 0 <= MaxDuration && MaxDuration <= timeSinceStartEffect;
			}
		}

		/// <summary>
		/// WaitDurationが規定値より大きくなり過ぎた場合
		/// </summary>
		protected virtual float MaxDuration{
			get { return -1; }
		}

		/// <summary>
		/// 再生に移る前に、プレーヤー情報からコマンド群を生成します
		/// </summary>
		public abstract void Play();

		public virtual void Clear(){
			tweens.ForEach (delegate(AbstractGoTween t) {
				t.CompleteImmediate ();
				t.SafeDestroy ();
			});
			// The list is null after this, so Play or Clear must not run again on the same
			// instance.
			tweens = null;
		}

		public void Update(float timeDelta){
			timeSinceStartEffect += timeDelta;
		}
	}
}

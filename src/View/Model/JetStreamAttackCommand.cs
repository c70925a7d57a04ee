/*
 * Runs the focused-fire attack after card selection: every student plays an attack tween, and the
 * first student's attack callback then starts the damage tweens of all targeted enemies. Each
 * damage tween's completion callback counts toward total, and isEnd is set once the last one
 * finishes. Clear finishes and destroys those damage tweens.
 */
using Product.View.Parts;
using System;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// 集中砲火コマンド
	/// </summary>
	public sealed class JetStreamAttackCommand : RepairSpCommandBase
	{
		private BCRJetStreamAttackVO info;
        /// <summary>
        /// Damage tweens are kept apart from tweens because they are started late, by the first
        /// student's attack callback, not in the main play loop.
        /// </summary>
        private IList<AbstractGoTween> addTweens = new List<AbstractGoTween>();
		public JetStreamAttackCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base(charaParts, hudParts, model)
		{
			info = commandInfo.GetCastData<BCRJetStreamAttackVO>();
		}

		/// <summary>
		/// These flags describe the cut-in shown during selection: attack type Power, all cards of
		/// one attribute, and not necessarily the same card.
		/// </summary>
		protected override BattleYokaiAttackType attackType { get { return BattleYokaiAttackType.Power; } }

		protected override bool isAllSameAttr { get { return true; } }

		protected override bool isAllSameCard { get { return false; } }

		protected override List<long> targetStudentIds { get { return info.TargetStudentIds; } }

		protected override List<int> repairs { get { return info.Repairs; } }

		protected override void PlayAfterSelected()
		{
			base.PlayAfterSelected();
            // Runs only after the selection step has finished, so damage starts after the cut-in
            // or the immediate card display.
            Attack(info);
			this.hudParts.ClearCardParts();
		}

        private void Attack(BCRJetStreamAttackVO c)
        {
            int total = 0;
            int end = 0;
            // isEnd turns true only on the completion whose count equals total. Example: with two
            // targets, total is 2, so the first damage callback leaves isEnd false and the second
            // sets it.
            Action callfuncTween = () => this.isEnd = (++end) == total;
            Action<AbstractGoTween> collectionPlay = (tw) =>
            {
                tw.play();
                Go.addTween(tw);
            };

            List<int> targetEnemys = c.TargetEnemyIndexes;
            for (int i = 0; i < targetEnemys.Count; i++)
            {
                // Damages is read by the same index as TargetEnemyIndexes, so it needs at least as
                // many entries.
                addTweens.Add(charaParts[targetEnemys[i]].EnemyDamage(null, c.Damages[i], false, true, callfuncTween));
            }
            //こけてる時の演出を表示させるために最初の一体だけ終了時にこけているテキストの浮きだしをさせてみる
            bool first = true;
            // Only the first student gets the callback that starts all damage tweens; the other
            // students play their attack with no callbacks.
            this.tweens = charaParts.Students.Select(s =>
            {
                AbstractGoTween tween;
                if (first)
                {

                    tween = s.Attack(
                        //こけているSEが再生されないと演出が出ない
                        () => addTweens.ForEach(collectionPlay),
                        null);
                }
                else
                {
                    tween = s.Attack();
                }
                first = false;
                return tween;
            }).ToList();

            // Added before any tween plays; the damage tweens only start from an attack callback,
            // so total is final before any completion counts.
            total += addTweens.Count;

            for (int i = 0; i < tweens.Count; i++)
            {
                tweens[i].play();
                Go.addTween(tweens[i]);
            }

            //呼好告白しか喰らってない場合でも全体攻撃のVoiceを再生する
			SoundManager.PlayVoice(model.DecideAttackAllVoice(), ScreenManager.CurrentScreen.CacheKey);
        }

        public override void Clear()
        {
            base.Clear();
            // Completing before destroying lets each damage tween reach its end state; afterward
            // addTweens is null, so Attack cannot run again on this instance.
            addTweens.ForEach(t =>
            {
                t.CompleteImmediate();
                t.destroy();
            });
            this.addTweens = null;
        }
	}
}

/*
 * Plays the cross-point gain effect: a HUD counter tween plus, when cards were selected, line
 * tweens between pairs of cards chosen out of eject order. Both tweens share one callback that
 * counts finished tweens into end, and IsDone compares that count with total, set once the tweens
 * are built.
 */
using Product.View.Parts;
using System;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// クロスポイント加算演出を扱うクラスです。
	/// </summary>
	public sealed class AddCrossPointCommand : AbsQuestEffect
	{
		private CommandInfo info;
        /// <summary>
        /// Number of tweens started by Play; IsDone waits until end reaches it.
        /// </summary>
        int total;
        /// <summary>
        /// Incremented by the tween callback each time one of the started tweens reports
        /// completion.
        /// </summary>
        int end;

		/// <summary>
		/// クロスポイント加算演出を扱うクラスを初期化します。
		/// </summary>
		/// <param name="charaParts">キャラクターのパーツを扱うオブジェクト</param>
		/// <param name="model">クエストの演出のデータを扱うオブジェクト</param>
		/// <param name="commandInfo">クロスポイント加算を操作するコマンド</param>
		public AddCrossPointCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base(charaParts, hudParts, model)
		{
			info = commandInfo;
		}

		/// <summary>
		/// この演出のグループを表す値を取得する。
		/// </summary>
		public override QuestEffectGroup Group { get { return QuestEffectGroup.PlayerAttack; } }

		/// <summary>
		/// この演出が再生終了したかを表す値を取得する。
		/// </summary>
		/// <returns>再生終了した場合、true。再生終了していない場合、false。</returns>
		public override bool IsDone
		{
			get
			{
				return total == end;
			}
		}

		/// <summary>
		/// 再生を開始する。
		/// </summary>
        public override void Play()
        {
            // One shared callback for every tween, so end counts completions across both the
            // counter and the line effect.
            Action callfuncTween = ()=>end++;
            BCRCrossPoint cast = info.GetCastData<BCRCrossPoint>();
            // The HUD may return null here, in which case nothing is added and total ends up one
            // lower.
            AbstractGoTween tween = hudParts.AddCrossPoint(cast.AdditionalCrossPoint, callfuncTween);
            if (tween != null)
            {
                tweens.Add(tween);
            }
            SelectedCardInfo[] selectedCards = model.GetSelectedCardInfo();
            // The capacity of 3 is only an initial size; the lists grow if more pairs are found.
            IList<StudentCardInfo> effectFrom = new List<StudentCardInfo>(3);
            IList<StudentCardInfo> effectTo = new List<StudentCardInfo>(3);

            if (selectedCards.Length > 0)
            {
                //線を引く演出生成
                for (int i = 1; i < selectedCards.Length; i++)
                {
                    // Compares card i with every card selected before it; a pair is recorded when
                    // the later card has the smaller YokaiEjectIndex. Example: eject indexes
                    // [2,0,1] give pairs (1→0) and (2→0), but not (2→1), since 1 is not below 0.
                    for (int j = i-1; 0 <= j; j--)
                    {
                        if(selectedCards[i].YokaiEjectIndex < selectedCards[j].YokaiEjectIndex)
                        {
                            effectFrom.Add(selectedCards[i].StudentInfo);
                            effectTo.Add(selectedCards[j].StudentInfo);
                        }
                    }
                }
                // effectFrom and effectTo are parallel lists, so index k of each forms one line;
                // both may be empty when the cards are already in eject order.
                tween = hudParts.AddCrossPointOnLine(effectFrom, effectTo, callfuncTween);
                if (tween != null)
                {
                    tweens.Add(tween);
                }
            }

            // Set before any tween plays, so a completion callback can never find total still at
            // its old value.
            total = tweens.Count;

			for (int i = 0; i < tweens.Count; i++)
			{
				tweens[i].play();
				Go.addTween(tweens[i]);
			}
        }
	}
}

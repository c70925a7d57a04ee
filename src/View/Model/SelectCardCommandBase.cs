/*
 * Base for commands that first show the selected yokai cards, through a cut-in or directly on the
 * HUD, and then hand over to PlayAfterSelected in a subclass. Subclasses supply the cut-in flags
 * and attack type and set isEnd when they finish, which drives IsDone.
 */
using Product.View.Parts;

namespace Product.View.Model
{
	/// <summary>
	/// カードを選択する演出を扱うクラスです。
	/// </summary>
	public abstract class SelectCardCommandBase : AbsQuestEffect
	{
		/// <summary>
		/// Set by subclasses when their effect finishes.
		/// </summary>
		protected bool isEnd;

		/// <summary>
		/// A cap of ten seconds.
		/// </summary>
		protected override float MaxDuration { get { return 10.0f; } }

		/// <summary>
		/// 表示するカード属性が同じかどうか
		/// </summary>
		protected abstract bool isAllSameAttr { get; }

		/// <summary>
		/// Subclasses that do not override this show the cut-in as Luck.
		/// </summary>
		protected virtual Product.DM.BattleYokaiAttackType attackType { get { return Product.DM.BattleYokaiAttackType.Luck; } }

		/// <summary>
		/// 表示するカードが同じかどうか
		/// </summary>
		protected abstract bool isAllSameCard { get; }

		/// <summary>
		/// カード選択演出を扱うクラスを初期化します。
		/// </summary>
		/// <param name="charaParts">キャラクターのパーツを扱うオブジェクト</param>
		/// <param name="model">クエストの演出のデータを扱うオブジェクト</param>
		public SelectCardCommandBase(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model) : base(charaParts, hudParts, model)
		{
		}

		/// <summary>
		/// Negative by default, so QuestEffects.Update waits for IsDone before moving to the next
		/// effect.
		/// </summary>
		protected float waitDuration = -1.0f;
		public override float WaitDuration { get { return this.waitDuration; } }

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
				return isEnd;
			}
		}

		public override void Play()
		{
			YokaiCardInfo[] cards = model.GetSelectedYokaiCard();

			// With cut-ins disabled, cards are shown at once and the follow-up runs in the same
			// call.
			if (!model.CutinEnable)
			{
				this.hudParts.ShowSelectedCard(true, cards);
				this.PlayAfterSelected();
				return;
			}

			// Two callbacks: the first puts the cards on the HUD, and the second starts
			// PlayAfterSelected once the cut-in hands control back.
			QuestSelectedCardParts.Create(cards, this.isAllSameAttr, this.attackType, this.isAllSameCard, () =>
			{
				this.hudParts.ShowSelectedCard(true, cards);
			},
			() =>
			{
				this.PlayAfterSelected();
			});
		}

		protected abstract void PlayAfterSelected();
	}
}

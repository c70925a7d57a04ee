/*
 * Starts a turn: unless a skill was used this turn, updates the ejected yokai list, then shows the
 * HUD and becomes done when the last tween completes.
 */
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model {
    public sealed class TurnStart : AbsQuestEffect {
	private bool isDone;
	
	public TurnStart(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model) : base(charaParts, hudParts, model) {}
        public override bool IsDone { get { return isDone; } }
        public override void Play() {
            if (!model.IsSkillUseInTurn) { hudParts.UpdateEjecteds(model.EjectYokais, true); }
            var tw = hudParts.Show();
            if (tw != null) { tweens.Add(tw); }
            for (var i = 0; i < tweens.Count; i++) {
                // Only the last tween sets isDone; an empty list leaves it false.
                if (i == tweens.Count - 1) { tweens[i].setOnCompleteHandler(t => isDone = true); }
                tweens[i].play();
                Go.addTween(tweens[i]);
            }
        }
    }
}

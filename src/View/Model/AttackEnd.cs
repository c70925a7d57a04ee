/*
 * Leaves attack mode: updates the cross point, clears the yokai selection and plays the HUD exit
 * tween, becoming done when its callback fires.
 */
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model {
    public sealed class AttackEnd : AbsQuestEffect {
	private bool isDone;
	
	public AttackEnd(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model) : base(charaParts, hudParts, model) {}
        public override bool IsDone { get { return isDone; } }
        public override void Play() {
            hudParts.UpdateCrossPoint(model.CrossPoint);
            charaParts.UnselectYokai();
            var total = 0;
            var count = 0;
            // total is read when the callback runs, after ++total, so with one tween the first
            // completion latches isDone.
            System.Action onComplete = () => isDone |= (++count) == total;
            tweens.Add(hudParts.MoveAfterAttackMode(onComplete)); ++total;
            for (var i = 0; i < tweens.Count; i++) {
                tweens[i].play();
                Go.addTween(tweens[i]);
            }
        }
    }
}

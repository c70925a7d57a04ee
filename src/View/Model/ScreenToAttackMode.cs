/*
 * Moves the HUD into attack select mode and becomes done when that tween's completion callback
 * fires.
 */
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model {
    public sealed class ScreenToAttackMode : AbsQuestEffect {
	private bool isDone;
	
	public ScreenToAttackMode(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model) : base(charaParts, hudParts, model) {}
        public override bool IsDone { get { return isDone; } }
        public override void Play() {
            var tw = hudParts.MoveAttackSelectMode(() => isDone = true);
            // When the HUD returns no tween nothing is played here, and isDone depends only on the
            // callback passed in.
            if (tw != null) { tweens.Add(tw); }
            for (var i = 0; i < tweens.Count; i++) {
                tweens[i].play();
                Go.addTween(tweens[i]);
            }
        }
    }
}

/*
 * Returns the HUD from attack mode and clears the yokai selection, marking done when the last
 * tween in the list completes.
 */
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model {
    public sealed class ScreenToDefaultMode : AbsQuestEffect {
	private bool isDone;
	
	public ScreenToDefaultMode(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model) : base(charaParts, hudParts, model) {}
        public override bool IsDone { get { return isDone; } }
        public override void Play() {
            var tw = hudParts.BackAttackMode();
            if (tw != null) { tweens.Add(tw); }
            charaParts.UnselectYokai();
            for (var i = 0; i < tweens.Count; i++) {
                // 無理やり、最後にコールバック
                if (i == tweens.Count - 1) {
                    // Only the last tween gets the handler, so done tracks that one; if the list
                    // is empty the loop never runs and isDone stays false.
                    tweens[i].setOnCompleteHandler(t => isDone = true);
                }
                tweens[i].play();
                Go.addTween(tweens[i]);
            }
        }
    }
}

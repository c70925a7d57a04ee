/*
 * Enters attack mode: locks the skill button, then either finishes at once if a skill was used
 * this turn or plays the HUD attack-mode tween and becomes done on its callback.
 */
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model {
    public sealed class AttackStart : AbsQuestEffect {
	private bool isDone;
	
	public AttackStart(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model) : base(charaParts, hudParts, model) {}
        public override bool IsDone { get { return isDone; } }
        public override void Play() {
            hudParts.LockSkillButton();
            // スキル使用している場合は攻略画面演出はスキップ
            if (model.IsSkillUseInTurn) {
                isDone = true;
                return;
            }
            var total = 0;
            var count = 0;
            // By the time the callback runs total is one, so one completion sets isDone.
            System.Action onComplete = () => isDone |= (++count) == total;
            tweens.Add(hudParts.MoveAttackMode(onComplete)); ++total;
            for (var i = 0; i < tweens.Count; i++) {
                tweens[i].play();
                Go.addTween(tweens[i]);
            }
        }
    }
}

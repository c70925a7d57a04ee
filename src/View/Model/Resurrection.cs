/*
 * Restores the party after continuing a quest: replaces students on the character and HUD layers,
 * refreshes cross point, wave and luck displays, plays both tweens and voices the continue line on
 * the current screen.
 */
using Product.View.Parts;

namespace Product.View.Model {
    public sealed class Resurrection : AbsQuestEffect {
	private int total;
	private int end;

	public Resurrection(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model) : base(charaParts, hudParts, model) {}
        public override bool IsDone { get { return this.total == end; } }
        public override void Play() {
            charaParts.ReplaceAllStudent(model.MainStudents);
            tweens.Add(charaParts.Show(c => !c.IsEnemy, () => { end++; }));
	    hudParts.UpdateCrossPoint(model.CrossPoint);
	    hudParts.UpdateWave(model.CurrentWaveText);
	    hudParts.UpdateNormalLuckCount(model.CurrentNormalLuckCountText);
	    hudParts.UpdateAddtionalLuckCount(model.AdditionalLuckCountText);
	    // 敗戦時のデッキ編成で継続した場合、このままだとUIのカードが消えてしまう
	    tweens.Add(hudParts.ReplaceStudents(model.MainStudents.ToList(), () => { end++; }));
	    // Set after both tweens are added and before any play, so IsDone holds only once both
	    // callbacks have raised end to two.
	    this.total = tweens.Count;
            for (var i = 0; i < tweens.Count; i++) {
                tweens[i].play();
                Go.addTween(tweens[i]);
            }
            SoundManager.PlayVoice(model.DecideQuestContinueVoice(), ScreenManager.CurrentScreen.CacheKey);
        }
    }
}

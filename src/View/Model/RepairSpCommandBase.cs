/*
 * Plays the repair and luck effects once cards are selected, for students and amounts given by a
 * subclass. Repair and AddLuck each append tweens, raise total and add to waitDuration. Every
 * tween shares a callback that counts completions in end, so isEnd turns true only when end
 * reaches total, or at once if no tween was added.
 */
using System.Collections.Generic;
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model {
    public abstract class RepairSpCommandBase : SelectCardCommandBase {
	private int total;
	private int end;
	
	public RepairSpCommandBase(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model) : base(charaParts, hudParts, model) {}
	protected virtual bool isGain => false;
	/// <summary>
	/// Read in parallel with repairs by index, so repairs needs at least as many entries.
	/// </summary>
	protected abstract List<long> targetStudentIds { get; }
	protected abstract List<int> repairs { get; }

	protected override void PlayAfterSelected() {
            // 編成カードUIは再送に関わらず削除しておく
            hudParts.ClearCardParts();
            
            total = end = 0;
            Repair();
            AddLuck();
            isEnd = tweens.Count <= 0;
            for (var i = 0; i < tweens.Count; i++) {
                tweens[i].play();
                Go.addTween(tweens[i]);
            }
        }

	protected void AddLuck() {
	    var luck = model.GetSelectedYokaiCard().Count(c => c.AttackType == BattleYokaiAttackType.Luck);
            // Luck is skipped unless a Luck card was selected or the subclass gains extra luck.
            if (!isGain && luck <= 0) { return; }

	    System.Action onComplete = () => isEnd = (++end) == total;
	    var d = 0f;
            if (0 < luck) { tweens.Add(hudParts.AddNormalLuckCount(model.CurrentNormalLuckCountText, luck, d, onComplete)); ++total; }
	    // 獲得した時だけプラス加算アニメーションを流したいので、UI側では何もしない。
	    if (isGain) {
	        // The extra-luck tween waits 0.5s only after a normal-luck tween; for example, two
	        // Luck cards with isGain add 0.5 + 0.35 + 0.25 + 0.25 - 0.1 = 1.25 to waitDuration.
	        d = 0 < luck ? 0.5f : 0f;
	        tweens.Add(hudParts.AddAdditionalLuckCount(model.AdditionalLuckCountText, d, onComplete)); ++total;
	    }

	    if (waitDuration < 0f) { waitDuration = 0f; }
	    // HudParts.AddNormalLuckCount(), HudParts.AddAdditioanlLuckCount()と合わせる必要あり
	    // 0.35f = HudParts.AddNormalLuckCountからタップ発見時の演出までのディレイ
	    // 0.25f = カウントが増えるアニメーションが終わるのを待つディレイ（カウントが増えるアニメーションの再生時間 + アニメーション再生開始までのディレイ）
	    // 0.1f = HudParts.Refresh()が実行されるまでの時間
	    waitDuration += d + 0.35f + 0.25f + 0.25f - 0.1f;
	}

	protected void Repair() {
	    if (targetStudentIds == null || targetStudentIds.Count <= 0) { return; }

	    System.Action onComplete = () => isEnd = (++end) == total;
            for (var i = 0; i < targetStudentIds.Count; i++) {
                // Two tweens per student, one on the character and one on the HUD, both counted in
                // total.
                tweens.Add(charaParts[targetStudentIds[i]].RepairTp(null, repairs[i], onComplete)); ++total;
                tweens.Add(hudParts[targetStudentIds[i]].RepairTp(repairs[i], onComplete)); ++total;
            }

	    if (waitDuration < 0f) { waitDuration = 0f; }
	    // HudParts.AddNormalLuckCount(), HudParts.AddAdditioanlLuckCount()と合わせる必要あり
	    // 0.35f = HudParts.AddNormalLuckCountからタップ発見時の演出までのディレイ
	    waitDuration += 0.35f;
	}
    }
}

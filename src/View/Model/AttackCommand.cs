/*
 * Plays one student's basic attack on an enemy: the attacker's Attack tween starts at once, and
 * its first callback starts the enemy's damage tween, so the hit lands partway through the swing.
 * Completion is counted only through the damage tween's callback, which raises end until it
 * matches total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model
{
    public sealed class AttackCommand : AbsQuestEffect
    {
        public override QuestEffectGroup Group { get { return QuestEffectGroup.PlayerAttack; } }
        float waitDuration = -1f;
        public override float WaitDuration { get { return waitDuration; } }

        protected override float MaxDuration { get { return 5f; } }

        int total = 0;
        int end = 0;
        public override bool IsDone { get { return total == end; } }

        CommandInfo info;
        IList<AbstractGoTween> addTweens = new List<AbstractGoTween>();

        public AttackCommand(QuestCharacterParts charaParts
                , QuestHudParts hudParts
                , QuestModel model, CommandInfo commandInfo)
            : base(charaParts, hudParts, model)
        {
            info = commandInfo;
        }

        public override void Play()
        {

            // Passed only to the enemy damage tween, so end advances once per Play.
            var ended = new Action(() =>
            {
                ++end;
            });

            var collectionPlay = new Action<AbstractGoTween>((tw) =>
            {
                tw.play();
                Go.addTween(tw);
            });

            var data = info.GetCastData<BCRStudentAttackVO>();
            //攻撃する側された側の前提
            var targetCharaTween = charaParts[data.TargetEnemyIndex].EnemyDamage(null, data.Damage, data.IsCritical, data.IsHit, ended);

            var baseTween = charaParts[data.StudentId].Attack(() => { collectionPlay(targetCharaTween); }, null);
            tweens.Add(baseTween);

            addTweens.Add(targetCharaTween);

            // total becomes the number of base tweens, e.g. 1 for the attack alone, and the damage
            // tween raises end to 1 when it finishes, which makes IsDone true.
            total += this.tweens.Count;
            foreach (var t in tweens)
            {
                t.play();//開始
                Go.addTween(t);
            }

            var student = model.AllStudents.FirstOrDefault(s => s.Id == data.StudentId);
            SoundManager.PlayVoice(student.DecideAttackVoice(), ScreenManager.CurrentScreen.CacheKey);
            waitDuration = 0.35f;
        }

        public override void Clear()
        {
            base.Clear();
            // The damage tween is kept apart from the base tweens, so it is force-completed and
            // destroyed here.
            addTweens.ForEach((t) =>
            {
                t.CompleteImmediate();
                t.destroy();
            });
            addTweens = null;
        }
    }
}

/*
 * Plays the death of one or more characters, either enemies or students, as decided once from the
 * command's result type. Enemy deaths add one Dead tween per enemy index; student deaths add a
 * character and a HUD Dead tween per student, plus one randomly chosen death voice. Every tween's
 * completion callback raises end, and IsDone holds once end reaches total.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model
{
    public sealed class DeadCommand : AbsQuestEffect
    {
        public override QuestEffectGroup Group { get { return isEnemy ? QuestEffectGroup.EnemyDead : QuestEffectGroup.StudentDead; } }
        float waitDuration = -1f;
        public override float WaitDuration { get { return waitDuration; } }

        protected override float MaxDuration
        {
            get { return 5f; }
        }

        public override bool IsDone
        {
            get { return total == end; }
        }

        CommandInfo info;

        int total = 0;
        int end = 0;

        bool isEnemy;

        public DeadCommand(QuestCharacterParts charaParts
                , QuestHudParts hudParts
                , QuestModel model, CommandInfo commandInfo)
            : base(charaParts, hudParts, model)
        {
            this.info = commandInfo;
            isEnemy = this.info.ResultType == BattleCommandResultType.EnemyDead;
        }

        public override void Play()
        {
            if (isEnemy)
            {
                var data = info.GetCastData<BCREnemyDeadVO>();

                foreach (var index in data.TargetEnemyIndexes)
                {
                    var chara = charaParts[index];
                    tweens.Add(charaParts[index].Dead(null, () => { ++end; }));
                }
                waitDuration = 0.25f;
            }
            else
            {
                var data = info.GetCastData<BCRStudentDeadVO>();
                var voices = new List<string>();

                var ids = data.TargetStudentIds;
                var isChange = false;
                for (var i = 0; i < ids.Count; ++i)
                {
                    var chara = charaParts[ids[i]];
                    var hud = hudParts[ids[i]];

                    // Replacements pair by position: the i-th dead student takes the i-th entry of
                    // ChangeStudentIds, and students past its end get null. For example, two dead
                    // students and one change id give a lookup for the first and null for the
                    // second.
                    var changeStudentCardInfo = i >= data.ChangeStudentIds.Count ? null : model.AllStudents.FirstOrDefault(s => s.Id == data.ChangeStudentIds[i]);
                    isChange = isChange || changeStudentCardInfo != null;

                    tweens.Add(chara.Dead(changeStudentCardInfo, () => { ++end; }));
                    tweens.Add(hud.Dead(changeStudentCardInfo, () => { ++end; }));

                    var student = model.AllStudents.FirstOrDefault(s => s != null && s.Id == ids[i]);
                    voices.Add(student.DecideDeadVoice());
                }

                // A longer wait is used when at least one dead student had a replacement found.
                waitDuration = isChange ? 0.65f : 0.4f;

                SoundManager.PlayVoice(voices.Shuffle().FirstOrDefault(), ScreenManager.CurrentScreen.CacheKey);
            }
            // For two dead students this is 4, since each adds two tweens.
            total += this.tweens.Count;
            foreach (var t in tweens)
            {
                t.play();//開始
                Go.addTween(t);
            }
        }
    }
}

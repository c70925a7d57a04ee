/*
 * Builds the playback for a student's skill use: each effect result in the value object becomes a
 * tween queued with AddTween, then the student's skill animation is added with PlayAddedTween as
 * its first callback, and a voice line is played.
 */
using Product.DM;
using Product.View.Parts;

namespace Product.View.Model
{
    public sealed class StudentUseSkillCommand : PlayerUseSkillCommand
    {
        public StudentUseSkillCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo)
            : base(charaParts, hudParts, model, commandInfo) { }

        protected override void SetupCommand()
        {
            var vo = GetValueObject<BCRStudentUseSkillVO>();
            var results = vo.SkillEffectResults;

            var student = model.AllStudents.FirstOrDefault(s => s.Id == vo.StudentId);
            // Effect infos come from the skill whose Id matches UsedSkillMId; null slots in Skills
            // are skipped.
            var traits = student.Skills.FirstOrDefault(s => s != null && s.Id == vo.UsedSkillMId).EffectInfos;
            for (var i = 0; i < results.Count; i++)
            {
                var tween = GetResultTween(results[i], traits, charaParts, hudParts);
                // Results that yield no tween are dropped.
                if (tween != null)
                {
                    AddTween(tween);
                }
            }

            // The completion callback sets end to the number of results.
            tweens.Add(charaParts[vo.StudentId].UseSkill(PlayAddedTween, () => { end = results.Count; }));

            SoundManager.PlayVoice(student.DecideSkillVoice(), ScreenManager.CurrentScreen.CacheKey);
        }
    }
}

/*
 * Plays the removal of one buff's skill effect. For an enemy buff end it runs on that enemy's
 * character parts, and otherwise on a student's HUD parts. The effect counts as done once that
 * single tween's callback has fired.
 */
using Product.DM;
using Product.View.Parts;
using UnityEngine;

namespace Product.View.Model
{
    public sealed class BuffEndCommand : AbsQuestEffect
    {
        int total;

        int end;

        float waitDuration = -1;

		CommandInfo info;

		public BuffEndCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base(charaParts, hudParts, model)
		{
			info = commandInfo;
		}

        public override float WaitDuration
        {
            get { return waitDuration; }
        }

        public override bool IsDone
        {
            get
            {
                return total == end;
            }
        }

        protected override float MaxDuration
        {
        	get { return 5; }
        }

        public override void Play()
        {

			if (info.ResultType == BattleCommandResultType.EnemyBuffEnd) {
	            var vo = info.GetCastData<BCREnemyBuffEnd> ();
				tweens.Add (charaParts [vo.EnemyIndex].RemoveSkillEffect (vo.BuffType, delegate {
					end++;
				}));
			} else {
	            var vo = info.GetCastData<BCRStudentBuffEnd> ();
				tweens.Add (hudParts [vo.StudentId].RemoveSkillEffect (vo.BuffType, delegate {
					end++;
				}));
			}

			// Play adds exactly one tween, so total is 1 and IsDone turns true after the single
			// end increment.
			total = tweens.Count;

            for (int i = 0; i < tweens.Count; i++)
            {
                tweens[i].play();
                Go.addTween(tweens[i]);
            }

            // Until Play runs, WaitDuration stays -1.
            waitDuration = .1f;
        }
    }
}

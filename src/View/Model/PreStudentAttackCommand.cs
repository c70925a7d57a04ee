/*
 * Configures the pre-student-attack variant of the repair command, where the selected cards may
 * differ in both attribute and card. The targets and repair values come from the command data, and
 * the attack type keeps its inherited value.
 */
using Product.View.Parts;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
	public sealed class PreStudentAttackCommand : RepairSpCommandBase
	{
		private BCRPreStudentAttackVO info;

		public PreStudentAttackCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base(charaParts, hudParts, model)
		{
			info = commandInfo.GetCastData<BCRPreStudentAttackVO>();
		}

		protected override bool isAllSameAttr { get { return false; } }

		protected override bool isAllSameCard { get { return false; } }

		protected override List<long> targetStudentIds { get { return info.TargetStudentIds; } }

		protected override List<int> repairs { get { return info.Repairs; } }
	}
}

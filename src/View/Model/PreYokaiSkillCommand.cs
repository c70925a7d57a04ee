/*
 * Configures the pre-skill variant of the repair command, which shows the selected cards as one
 * and the same card without requiring a shared attribute. The command data supplies the target
 * students and the repair values.
 */
using Product.View.Parts;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
	public sealed class PreYokaiSkillCommand : RepairSpCommandBase
	{
		private BCRPreYokaiSkillVO info;

		public PreYokaiSkillCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base(charaParts, hudParts, model)
		{
			info = commandInfo.GetCastData<BCRPreYokaiSkillVO>();
		}

		protected override bool isAllSameAttr { get { return false; } }

		protected override bool isAllSameCard { get { return true; } }

		protected override List<long> targetStudentIds { get { return info.TargetStudentIds; } }

		protected override List<int> repairs { get { return info.Repairs; } }
	}
}

using Product.View.Parts;
using System.Collections.Generic;

namespace Product.View.Model
{
    public sealed class RepairSpCommand : RepairSpCommandBase
    {
        private Product.DM.BCRRepairSPVO info;

        /// <summary>
        /// The cast data is read once in the constructor, and the overridden properties read from
        /// it.
        /// </summary>
        public RepairSpCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base(charaParts, hudParts, model)
        {
            info = commandInfo.GetCastData<Product.DM.BCRRepairSPVO>();
        }

        /// <summary>
        /// This command is the Skill-type variant, and all cards share one attribute in its cut-in.
        /// </summary>
        protected override Product.DM.BattleYokaiAttackType attackType { get { return Product.DM.BattleYokaiAttackType.Skill; } }

        protected override bool isAllSameAttr { get { return true; } }

        protected override bool isAllSameCard { get { return false; } }

        protected override List<long> targetStudentIds { get { return info.TargetStudentIds; } }

        protected override List<int> repairs { get { return info.Repairs; } }
    }
}

/*
 * Configures the luck variant of the repair command, using luck as the cut-in attack type with one
 * shared attribute. The command data supplies the target students, the repair values and the gain
 * flag.
 */
using Product.View.Parts;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    public sealed class LuckCommand : RepairSpCommandBase
    {
        private BCRLuckVO info;

        public LuckCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base(charaParts, hudParts, model)
        {
            info = commandInfo.GetCastData<BCRLuckVO>();
        }

        /// <summary>
        /// Luck is also the default in SelectCardCommandBase; it is overridden here to be explicit.
        /// </summary>
        protected override Product.DM.BattleYokaiAttackType attackType { get { return Product.DM.BattleYokaiAttackType.Luck; } }

        protected override bool isAllSameAttr { get { return true; } }

        protected override bool isAllSameCard { get { return false; } }

        /// <summary>
        /// Target students and repair values are read straight from the command data on each
        /// access.
        /// </summary>
        protected override List<long> targetStudentIds { get { return info.TargetStudentIds; } }

        protected override List<int> repairs { get { return info.Repairs; } }

        protected override bool isGain
        {
            get
            {
                //存在確認
                return info != null && info.IsGain;
            }
        }
    }
}

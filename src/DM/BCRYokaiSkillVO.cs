/*
 * Holds an attack or support yokai skill result: the yokai card, looked up in the global DataStore
 * at creation, and the list of skill effect results. Serialization keeps only the card's Id and
 * each effect converted by its own ToSerializableObject. Reading a record back therefore requires
 * the store to hold that card. Unlike BCRPreYokaiSkillVO, this result has no student targets or
 * repairs of its own.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 攻撃・支援の妖術発動時の結果
    /// </summary>
    public class BCRYokaiSkillVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.YokaiSkill;
            }
        }

        public MyYokaiCardVO YokaiCardVO { get; private set; }
        public List<SkillEffectResultVO> SkillEffectResults { get; private set; }

        public BCRYokaiSkillVO(MyYokaiCardVO yokaiCardVO, List<SkillEffectResultVO> skillEffectResults)
        {
            this.YokaiCardVO = yokaiCardVO;
            SkillEffectResults = skillEffectResults;
        }

        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            // Each call does a fresh DataStore lookup and builds a new card object. Effect results
            // are converted in order.
            return new BCRYokaiSkillVO(
                    new MyYokaiCardVO(DataStore.Instance.CharacterData.Yokais[res.YokaiCardId]),
                    res.SkillEffectResults.Select(SkillEffectResultVO.Create).ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // The card ID and the nested effect array are the only slots Create reads back.
            return new BattleCommandResult(
                ResultType,
                0,
                0,
                null,
                null,
                YokaiCardVO.Id,
                null,
                BattleYokaiAttackType.Power,
                0,
                SkillEffectResults.Select(s => s.ToSerializableObject()).ToArray(),
                null,
                null,
                null,
                BattleBuffType.Hp,
                false,
                false,
                false,
                0
            );
        }
    }
}

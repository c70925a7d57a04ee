/*
 * Combat stats for one unit. Hp is its only settable member, and Buffs is keyed by BattleBuffType,
 * so a unit holds at most one buff of each type.
 */
using System.Collections.Generic;

namespace Product.DM
{
    /// <summary>
    /// バトルユニット
    /// </summary>
    public interface IBattleUnit
    {
        int MaxHp { get; }
        int Hp { get; set; }
        int Offense { get; }
        int Defence { get; }
        int CriticalPower { get; }
        int CriticalRate { get; }
        bool Barrier { get; }
        bool IsDead { get; }
        Dictionary<BattleBuffType, BattleBuffVO> Buffs { get; }
    }
}

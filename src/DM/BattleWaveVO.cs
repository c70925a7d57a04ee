/*
 * Holds one wave of enemies with a settable target index into that list. Create returns null for a
 * null, empty or all-null list, so callers can treat such a wave as absent.
 */
using System.Collections.Generic;

namespace Product.DM
{
    public class BattleWaveVO
    {
        public BattleWaveVO(List<BattleEnemyVO> enemies)
        {
            this.Enemies = enemies;
        }

        public static BattleWaveVO Create(List<BattleEnemyVO> enemies)
        {
            if (enemies == null || enemies.Count == 0 || enemies.All(m => m == null))
            {
                return null;
            }

            return new BattleWaveVO(enemies);
        }

        public int TargetEnemyIndex { get; set; }

        public BattleEnemyVO TargetEnemy { get { return this.Enemies[TargetEnemyIndex]; } }

        public List<BattleEnemyVO> Enemies { get; private set; }
    }
}

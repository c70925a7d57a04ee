/*
 * Snapshot of one enemy's battle state for the view. It can only be built through Create from a
 * BattleEnemyVO, and every property is fixed once constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    public class EnemyInfo : IMiniCharacterInfo
    {
        private readonly string miniAssetPath;

        #region プロパティ

        /// <summary>
        /// 敵の盤面位置
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// HP
        /// </summary>
        public int Hp { get; private set; }

        /// <summary>
        /// 最大HP
        /// </summary>
        public int MaxHp { get; private set; }

        /// <summary>
        /// バフ
        /// </summary>
        public Dictionary<BattleBuffType, BuffInfo> BuffTypes { get; private set; }

        /// <summary>
        /// 死亡
        /// </summary>
        public bool IsDead { get; private set; }

        #endregion

        #region コンストラクタ

        EnemyInfo(BattleEnemyVO vo)
        {
            Index = vo.Index;
            Hp = vo.Hp;
            MaxHp = vo.MaxHp;
            // Each buff entry keeps its BattleBuffType key and gets its own BuffInfo copy of the
            // value.
            BuffTypes = vo.Buffs.ToDictionary(kv => kv.Key, kv => new BuffInfo(kv.Value));
            IsDead = vo.IsDead;
            miniAssetPath = vo.AssetPath;
        }

        #endregion

        public static EnemyInfo Create(BattleEnemyVO vo)
        {
            var enemy = new EnemyInfo(vo);
            return enemy;
        }

        /// <summary>
        /// The expression argument is ignored, so every expression gets the same asset path stored
        /// at construction.
        /// </summary>
        public string GetMiniAssetPath(CharacterExpressionType expressionType = CharacterExpressionType.Normal)
        {
            return miniAssetPath;
        }
    }
}

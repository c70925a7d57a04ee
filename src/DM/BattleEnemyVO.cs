/*
 * One enemy on the battlefield, built from an enemy master record plus buffs keyed by buff type.
 * Buffed stats are computed on every read as a percentage of the master value. Adding or removing
 * an entry in Buffs therefore changes MaxHp, Offense, Defence and the critical values at once.
 * Only hp is stored; its setter clamps it into 0..MaxHp. ToSerializableObject sends the index, the
 * hp and the buffs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Product.DM
{
    /// <summary>
    /// バトルで出現している一匹の敵VO
    /// </summary>
    public class BattleEnemyVO : IBattleUnit
    {
        private Private.EnemyMaster master;

        public BattleEnemyVO(int index, Private.EnemyMaster master)
        {
            this.master = master;
            this.Index = index;
            // Runs after master is assigned because MaxHp reads it. The buffs dictionary is still
            // empty at this point, so the enemy starts at the unbuffed master HP.
            this.hp = this.MaxHp;
        }

        public static BattleEnemyVO Create(int index, int? enemyMasterId)
        {
            // No master ID means no enemy at this index, reported as null rather than as an
            // exception.
            if (!enemyMasterId.HasValue) return null;

            var enemyMaster = Private.EnemyMaster.Get(enemyMasterId.Value);

            return new BattleEnemyVO(index, enemyMaster);
        }

        /**
         * 敵 index
         */
        public int Index { get; private set; }
        
        /**
         * 敵マスターID
         */
        public int EnemyMId {
            get { return this.master.Id; }
        }
        
        private int hp;

        /**
         * 現在の HP
         */
        public int Hp
        {
            get { return this.hp; }
            // Clamps into 0..MaxHp: with MaxHp 500, assigning 600 stores 500 and assigning -20
            // stores 0. The clamp runs only on assignment, so a later buff change alters MaxHp but
            // not the stored hp.
            set { this.hp = Mathf.Min(Mathf.Max(value, 0), this.MaxHp); }
        }
        
        /**
         * 最大HP、バフ込みの値
         */
        public int MaxHp {
            get { return this.CalcBuffValue(this.master.Hp, BattleBuffType.Hp); }
        }
        
        /**
         * HP 割合（100 が最大値。100 なのに満タンじゃない、は起きてはならない）
         */
        public int HpRate {
            // Integer division truncates, so 399 of 400 gives 99 and 100 appears only at full HP;
            // 250 of 400 gives 62.
            get { return this.Hp * 100 / this.MaxHp; }
        }
        
        /**
         * 攻撃力、バフ込みの値
         */
        public int Offense {
            get { return this.CalcBuffValue(this.master.Offense, BattleBuffType.Offense); }
        }
        
        /**
         * 防御力、バフ込みの値
         */
        public int Defence {
            get { return this.CalcBuffValue(this.master.Defence, BattleBuffType.Defence); }
        }

        /**
         * 回避率
         */
        public int Avoidance
        {
            get { return this.master.Avoidance; }
        }
        
        /**
         * クリティカルの威力、バフ込みの値
         */
        public int CriticalPower {
            get { return this.CalcBuffValue(AppParameter.BattleCriticalPower, BattleBuffType.CriticalPower); }
        }
        
        /**
         * クリティカルの発生率、バフ込みの値
         */
        public int CriticalRate {
            get { return this.CalcBuffValue(AppParameter.BattleCriticalRate, BattleBuffType.CriticalRate); }
        }
        
        /**
         * 遮断状態か
         */
        public bool Barrier {
            // The key's presence alone counts; the Barrier buff's EffectValue is not read.
            get { return this.Buffs.ContainsKey(BattleBuffType.Barrier); }
        }
        
        /**
         * 敵画像のAssetPath
         */
        public string AssetPath {
            get { return this.master.AssetPath; }
        }
        
        private Dictionary<BattleBuffType, BattleBuffVO> buffs = new Dictionary<BattleBuffType, BattleBuffVO>();

        /**
         * 重複してはならない効果を持ったバフ
         */
        public Dictionary<BattleBuffType, BattleBuffVO> Buffs
        {
            // Returns the dictionary itself, so callers add and remove buffs on it directly. The
            // key allows at most one buff per type.
            get { return this.buffs; }
        }
        
        /**
         * 死んでいるか。HP が尽きていたらそう。
         */
        public bool IsDead {
            get { return this.Hp <= 0; }
        }
        
        private int CalcBuffValue(int baseValue, BattleBuffType buffType)
        {
            if (this.buffs.ContainsKey(buffType))
            {
                // EffectValue is a percentage of the base value. Base 200 with 150 gives 300, and
                // with 80 gives 160. The cast truncates, so base 333 with 50 gives 166.
                return (int)(baseValue * (this.buffs[buffType].EffectValue / 100f));
            }

            return baseValue;
        }

        public Private.BattleEnemyStatusData ToSerializableObject ()
        {
            // Sends the stored hp field and the buffs in the dictionary's enumeration order.
            return new Private.BattleEnemyStatusData (
                Index,
                hp,
                buffs.Values.Select(b => {
                    return b.ToSerializableObject();
                }).ToArray()
            );
        }
    }
}

/*
 * A battle command the player asks the server to run: an attack on an enemy with linked yokai, a
 * skill used by a student, or a resurrection. The constructor is private, so instances come only
 * from the CreateX factories or from Create, which switches on the CommandType of a
 * Private.BattleCommand. ToSerializableObject turns the fields back into a Private.BattleCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.DM {
    /// <summary>
    /// 一回のバトルでサーバーに送る希望コマンド（生徒つながりの妖怪・敵、スキルなど、すべてを表現する）
    /// </summary>
    public class BattleCommandVO {
        private BattleCommandVO ()
        {
        }

        /// <summary>
        /// 作成
        /// </summary>
        public static BattleCommandVO Create(Private.BattleCommand command) {
            // Only Attack, Skill and Resurrection are handled; any other command type throws
            // NotImplementedException.
            switch (command.CommandType) {
            case BattleCommandType.Attack:
                // The array is copied into a new List, so later changes to the source array do not
                // reach this command. A null array makes the List constructor throw.
                return CreateAttack(command.EnemyIndex, new List<int>(command.LinkedYokaiIndexes));

            case BattleCommandType.Skill:
                return CreateSkill(command.EnemyIndex, command.StudentId, command.SkillMId);

            case BattleCommandType.Resurrection:
                return CreateResurrection();

            default:
                throw new NotImplementedException("BattleCommandVO.Create: create restore proccess.");
            }
        }

        /// <summary>
        /// The given list is stored as is, not copied, so the caller and this command share the
        /// same list.
        /// </summary>
        public static BattleCommandVO CreateAttack(int enemyIndex, List<int> linkedYokaiIndexes) {
            return new BattleCommandVO() {
                CommandType = BattleCommandType.Attack,
                EnemyIndex = enemyIndex,
                LinkedYokaiIndexes = linkedYokaiIndexes,
            };
        }

        /// <summary>
        /// LinkedYokaiIndexes stays null for a skill command.
        /// </summary>
        public static BattleCommandVO CreateSkill(int enemyIndex, long studentId, int skillMId) {
            return new BattleCommandVO() {
                CommandType = BattleCommandType.Skill,
                EnemyIndex = enemyIndex,
                StudentId = studentId,
                SkillMId = skillMId,
            };
        }

        /// <summary>
        /// Every field except CommandType keeps its default: index 0, IDs 0 and a null list.
        /// </summary>
        public static BattleCommandVO CreateResurrection() {
            return new BattleCommandVO() { 
                CommandType = BattleCommandType.Resurrection
            };
        }
        
        /**
         * 希望しているコマンドタイプ
         */
        public BattleCommandType CommandType { get; private set; }
        
        /**
         * 攻撃対象の敵 index
         */
        public int EnemyIndex { get; private set; }
        
        /**
         * スキル対象の生徒 ID
         */
        public long StudentId { get; private set; }
        
        /**
         * スキルマスター ID
         */
        public int SkillMId { get; private set; }
        
        /**
         * 妖怪攻撃で繋げる妖怪 index
         */
        public List<int> LinkedYokaiIndexes { get; private set; }

        public virtual Private.BattleCommand ToSerializableObject ()
        {
            // The second argument is always 0. A null LinkedYokaiIndexes, as in skill and
            // resurrection commands, is sent as null rather than as an empty array.
            return new Private.BattleCommand (
                CommandType,
                0,
                EnemyIndex,
                StudentId,
                SkillMId,
                LinkedYokaiIndexes != null ? LinkedYokaiIndexes.ToArray () : null);
        }
    }
}

/*
 * Previews and executes item-based strengthening of one base card. It covers ordinary stat items
 * and quest-skill items that raise either one skill or all skills. CreateParam packs the base
 * card, the item, the use count and the target skill ID. Dryrun returns a synchronous preview, and
 * Execute calls the matching CardDM strengthen method and reports through a callback. Both branch
 * first on whether the base is a yokai or a student, then on the item type, and use the skill
 * result type for skill items.
 */
using Product.DM;
using System;
using System.Linq;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット強化シーンの強化（アイテム）ステータス更新Model
    /// </summary>
    public class UnitStrengthenItemExecuteModel : IUnitStrengthenExecuteModel
    {
        /// <summary>
        /// 強化実行用パラメータModel
        /// </summary>
        public class ParameterModel : IUnitStrengthenExecuteParamModel
        {
            /// <summary>
            /// 強化ベースカード
            /// </summary>
            public UnitListInfo BaseCard { get; private set; }
            /// <summary>
            /// 使用アイテム
            /// </summary>
            public UnitStrengthenItemInfo ItemInfo { get; private set; }
            /// <summary>
            /// 使用数
            /// </summary>
            public int UseCount { get; private set; }
            /// <summary>
            /// 強化スキルID
            /// </summary>
            public int SkillId { get; }
            
            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="baseCard">強化ベースカード</param>
            /// <param name="itemInfo">使用アイテム</param>
            /// <param name="useCount">使用数</param>
            public ParameterModel(UnitListInfo baseCard, UnitStrengthenItemInfo itemInfo, int useCount, int skillId)
            {
                BaseCard = baseCard;
                ItemInfo = itemInfo;
                UseCount = useCount;
                // A skillId of -1 means no target skill. Dryrun rejects that for single-skill
                // items and ignores skillId for all-skill and stat items.
                SkillId = skillId;
            }
        }

        /// <summary>
        /// パラメータ作成
        /// </summary>
        /// <param name="baseCard">強化ベースカード</param>
        /// <param name="itemInfo">使用アイテム</param>
        /// <param name="useCount">使用数</param>
        /// <returns>パラメータModel</returns>
        public static IUnitStrengthenExecuteParamModel CreateParam(UnitListInfo baseCard, UnitStrengthenItemInfo itemInfo, int useCount, int skillId)
        {
            return new ParameterModel(baseCard, itemInfo, useCount, skillId);
        }

        /// <summary>
        /// 強化Dryrun
        /// </summary>
        /// <param name="param">パラメータModel</param>
        public IUnitStrengthenResultInfo Dryrun(IUnitStrengthenExecuteParamModel param)
        {
            var dryrunParam = param as ParameterModel;
            var baseCard = dryrunParam.BaseCard;
            var itemInfo = dryrunParam.ItemInfo;
            var useCount = dryrunParam.UseCount;
            var skillId = dryrunParam.SkillId;

            // Returns an empty preview when the base or the item is missing, the use count is
            // zero, a skill item is not a quest skill item, or a single-skill item has no target.
            // For instance, a quest skill item that is not all-skill, with skillId -1, gives an
            // empty UnitSkillStrengthenResultInfo.
            if (baseCard == null || itemInfo == null || useCount == 0 
                || (itemInfo.IsSkill && !itemInfo.IsQuestSkill)
                || (itemInfo.IsSkill && !itemInfo.IsAllSkill && skillId == -1))
            {
                // The empty result type matches what a valid call would return, so skill items
                // always preview as skill results.
                if (itemInfo != null && itemInfo.IsSkill)
                {
                    return new UnitSkillStrengthenResultInfo();
                }
                else
                {
                    return new UnitStrengthenResultInfo();
                }
            }

            var baseIsYokai = baseCard.IsYokai;

            if (baseIsYokai)
            {
                var yokaiBase = CardDM.GetYokai(baseCard.Id);
                // Skill items that are not quest skills have already returned an empty preview
                // above.
                if (itemInfo.IsSkill && itemInfo.IsQuestSkill)
                {
                    if (itemInfo.IsAllSkill){
                        // The base card's Index must have a value here, because Index.Value is
                        // read to build the StrengthenBaseCardInfo.
                        return new UnitSkillStrengthenResultInfo(true, new StrengthenBaseCardInfo(yokaiBase, baseCard.Index.Value), CardDM.StrengthenYokaiAllSkillDryrun(yokaiBase, itemInfo.ItemMId, useCount));
                    }
                    else{
                        // A yokai has one quest skill, so its QuestSkillVO is used, and skillId is
                        // only checked for not being -1.
                        return new UnitSkillStrengthenResultInfo(true, new StrengthenBaseCardInfo(yokaiBase, baseCard.Index.Value), CardDM.StrengthenYokaiSkillDryrun(yokaiBase, yokaiBase.QuestSkillVO, itemInfo.ItemMId, useCount));
                    }
                }
                // Non-skill items preview a stat strengthen using the item master ID and the use
                // count.
                return new UnitStrengthenResultInfo(baseCard, CardDM.StrengthenYokaiDryrun(yokaiBase, itemInfo.ItemMId, useCount));
            }

            var studentBase = CardDM.GetStudent(baseCard.Id);
            if (itemInfo.IsSkill && itemInfo.IsQuestSkill)
            {
                if (itemInfo.IsAllSkill)
                {
                    // All-skill items ignore skillId entirely.
                    return new UnitSkillStrengthenResultInfo(true, new StrengthenBaseCardInfo(studentBase, baseCard.Index.Value), CardDM.StrengthenStudentAllSkillDryrun(studentBase, itemInfo.ItemMId, useCount));
                }
                else
                {
                    // Picks the student's quest skill whose master ID equals skillId; it is null
                    // when no slot matches.
                    var skillVo = GetTargetQuestSkillVo(studentBase, skillId);
                    return new UnitSkillStrengthenResultInfo(true, new StrengthenBaseCardInfo(studentBase, baseCard.Index.Value), CardDM.StrengthenStudentSkillDryrun(studentBase, skillVo, itemInfo.ItemMId, useCount));
                }
            }

            return new UnitStrengthenResultInfo(baseCard, CardDM.StrengthenStudentDryrun(studentBase, itemInfo.ItemMId, useCount));
        }

        /// <summary>
        /// 強化実行
        /// </summary>
        /// <param name="param">パラメータModel</param>
        /// <param name="callback">実行時のコールバック</param>
        public void Execute(IUnitStrengthenExecuteParamModel param, Action<IUnitStrengthenResultInfo> callback)
        {
            // Execute repeats none of Dryrun's input checks and reads the parameter fields
            // directly.
            var dryrunParam = param as ParameterModel;
            var baseCard = dryrunParam.BaseCard;
            var baseIsYokai = baseCard.IsYokai;
            var itemInfo = dryrunParam.ItemInfo;
            var useCount = dryrunParam.UseCount;
            var skillId = dryrunParam.SkillId;

            if (baseIsYokai)
            {
                var yokaiBase = CardDM.GetYokai(baseCard.Id);
                // As Dryrun only returns an empty preview for it, a skill item that is not a quest
                // skill does nothing here and the callback is never called.
                if (itemInfo.IsSkill)
                {
                    if (itemInfo.IsQuestSkill)
                    {
                        //全スキルスキル強化か確認
                        if (itemInfo.IsAllSkill)
                        {
                            // The result is built inside the callback with the same base card info
                            // as the preview, so it again needs baseCard.Index to have a value.
                            CardDM.StrengthenYokaiAllSkill(
                                yokaiBase,
                                itemInfo.ItemMId,
                                useCount,
                                vo => callback.SafeInvoke(new UnitSkillStrengthenResultInfo(true, new StrengthenBaseCardInfo(yokaiBase, baseCard.Index.Value), vo)));
                        }
                        else{
                            CardDM.StrengthenYokaiSkill(
                                yokaiBase,
                                yokaiBase.QuestSkillVO, 
                                itemInfo.ItemMId, 
                                useCount,
                                vo => callback.SafeInvoke(new UnitSkillStrengthenResultInfo(true, new StrengthenBaseCardInfo(yokaiBase, baseCard.Index.Value), vo)));
                        }
                    }
                }
                else
                {
                    // Stat items return a plain UnitStrengthenResultInfo that wraps the original
                    // base card.
                    CardDM.StrengthenYokai(yokaiBase, itemInfo.ItemMId, useCount, vo => callback.SafeInvoke(new UnitStrengthenResultInfo(baseCard, vo)));
                }
            }
            else
            {
                var studentBase = CardDM.GetStudent(baseCard.Id);
                if (itemInfo.IsSkill)
                {
                    // As on the yokai side, a skill item that is not a quest skill makes no call,
                    // and the callback is not invoked.
                    if (itemInfo.IsQuestSkill)
                    {
                        if (itemInfo.IsAllSkill)
                        {
                            CardDM.StrengthenStudentAllSkill(
                                studentBase,
                                itemInfo.ItemMId,
                                useCount,
                                vo => callback.SafeInvoke(new UnitSkillStrengthenResultInfo(true, new StrengthenBaseCardInfo(studentBase, baseCard.Index.Value), vo)));
                        }
                        else
                        {
                            // Uses the same slot lookup as Dryrun, so the preview and the
                            // execution target the same skill.
                            var skillVo = GetTargetQuestSkillVo(studentBase, skillId);
                            CardDM.StrengthenStudentSkill(
                                studentBase,
                                skillVo,
                                itemInfo.ItemMId,
                                useCount,
                                vo => callback.SafeInvoke(new UnitSkillStrengthenResultInfo(true, new StrengthenBaseCardInfo(studentBase, baseCard.Index.Value), vo)));
                        }
                    }
                }
                else
                {
                    CardDM.StrengthenStudent(studentBase, itemInfo.ItemMId, useCount, vo => callback.SafeInvoke(new UnitStrengthenResultInfo(baseCard, vo)));
                }
            }
        }

        private QuestSkillVO GetTargetQuestSkillVo(MyStudentCardVO student, int skillId)
        {
            // Searches QuestSkill1 to QuestSkill3 in order, skipping empty slots. For example,
            // with skillId 20 and only slot 2 holding master ID 20, slot 2 is returned. If no slot
            // matches, the result is null.
            return new QuestSkillVO[] { student.QuestSkill1VO, student.QuestSkill2VO, student.QuestSkill3VO }.FirstOrDefault(s => s != null && s.QuestSkillMId == skillId);
        }
    }
}

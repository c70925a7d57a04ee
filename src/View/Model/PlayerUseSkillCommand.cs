/*
 * Base for player skill commands: a subclass's SetupCommand builds the effect tweens, registering
 * them through AddTween, and Play then fixes total to the number of registered tweens. Unless
 * IsAutoPlayTween is overridden to false, Play starts the base tweens list right away; the
 * registered tweens are started separately by PlayAddedTween. GetResultTween turns one skill
 * effect result into a flow whose child tweens all start at time zero, and sets waitDuration for
 * attack and recovery effects. Clear force-completes and destroys the registered tweens.
 */
using System.Collections.Generic;
using Product.DM;
using Product.View.Parts;
using System;

namespace Product.View.Model
{
    public abstract class PlayerUseSkillCommand : AbsQuestEffect
    {
        /// <summary>
        /// プレイヤースキルの発動
        /// </summary>
        public override QuestEffectGroup Group { get { return QuestEffectGroup.PlayerAttack; } }

        /// <summary>
        /// Stays -1 until a result case sets it; only the Attack, RepairHp and RepairSp cases of
        /// GetResultTween assign it, each to 0.35.
        /// </summary>
        float waitDuration = -1f;
        public override float WaitDuration { get { return waitDuration; } }

        protected override float MaxDuration
        {
            get { return 5f; }
        }

        /// <summary>
        /// Sealed so every subclass finishes the same way: done once the protected end counter
        /// reaches total. Before Play both are zero, so this already reads true.
        /// </summary>
        public sealed override bool IsDone { get { return total == end; } }

        /// <summary>
        /// Protected so subclass callbacks can count finished tweens; nothing in this class
        /// increments it.
        /// </summary>
        protected int end = 0;

        int total = 0;

        /// <summary>
        /// Read only through GetValueObject, which casts its data to the requested result VO type.
        /// </summary>
        readonly CommandInfo commandInfo;

        /// <summary>
        /// Tweens registered through AddTween; their count, not the base tweens list, sets total.
        /// </summary>
        List<AbstractGoTween> addedTweens = new List<AbstractGoTween>();

        /// <summary>
        /// Overriding this to false leaves starting the base tweens to the subclass, which can call
        /// PlayTween itself.
        /// </summary>
        protected virtual bool IsAutoPlayTween { get { return true; } }

        protected PlayerUseSkillCommand(QuestCharacterParts charaParts
                , QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo)
            : base(charaParts, hudParts, model)
        {
            this.commandInfo = commandInfo;
        }

        /// <summary>
        /// 「スキル発動」フェーズの再生
        /// </summary>
        public sealed override void Play()
        {
            SetupCommand();
            // Read after SetupCommand so every tween it registered is counted; registering more
            // after Play leaves total unchanged.
            total = addedTweens.Count;
            if (IsAutoPlayTween)
            {
                PlayTween();
            }
        }

        /// <summary>
        /// Subclasses build their tweens here; it runs first inside Play, before total is read.
        /// </summary>
        protected abstract void SetupCommand();

        public override void Clear()
        {
            base.Clear();
            // The list is null afterwards, so AddTween and PlayAddedTween can only be used before
            // Clear.
            addedTweens.ForEach((t) =>
            {
                t.CompleteImmediate();
                t.destroy();
            });
            addedTweens = null;
        }

        /// <summary>
        /// データを取得
        /// </summary>
        protected T GetValueObject<T>() where T : BattleCommandResultVO
        {
            return commandInfo.GetCastData<T>();
        }

        /// <summary>
        /// Registering a tween adds it to the count IsDone waits for, so each registered tween
        /// needs a matching increment of end.
        /// </summary>
        protected void AddTween(AbstractGoTween tween)
        {
            addedTweens.Add(tween);
        }

        protected void PlayAddedTween()
        {
            // Each registered tween is started and handed to Go, in the order it was added.
            var collectionPlay = new Action<AbstractGoTween>((tw) =>
            {
                tw.play();
                Go.addTween(tw);
            });

            addedTweens.ForEach(collectionPlay);
        }

        /// <summary>
        /// Starts the base tweens list, the same way PlayAddedTween starts the registered ones.
        /// </summary>
        protected void PlayTween()
        {
            foreach (var t in tweens)
            {
                t.play();//開始
                Go.addTween(t);
            }
        }

        protected AbstractGoTween GetResultTween(SkillEffectResultVO vo, SkillEffectInfo[] skillEffectInfos
            , QuestCharacterParts charaParts, QuestHudParts hudParts)
        {
            // Stays null when a barrier, provocation, hide or buff case gets no tween from the
            // parts, so callers may receive null.
            AbstractGoTween returnTweens = null;
            // The converted effect type, together with the Enemy or Student target side, picks the
            // first matching SkillEffectInfo in each case; with no match the info passed on is
            // null.
            var effectType = vo.ResultType.ToSkillEffectType();
            switch (vo.ResultType)
            {
                // Attack hits every listed enemy at once, using the Enemy-side effect info.
                case QuestSkillEffectResultType.Attack:
                    var attackVO = vo as SERAttackVO;
                    var attackTargets = attackVO.TargetEnemyIndexes;
                    var attackInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Enemy);

                    var attackCollectionConfig = new GoTweenCollectionConfig().setId(1);
                    var attackFlow = new GoTweenFlow(attackCollectionConfig);
                    // Damages is read by the same index as the targets, so it needs at least as
                    // many entries; each hit is shown as non-critical and hit. Inserting every
                    // child at time 0 makes all enemies react together; three targets give one
                    // flow of three damage tweens.
                    for (int i = 0; i < attackTargets.Count; ++i)
                    {
                        attackFlow.insert(0, charaParts[attackTargets[i]].EnemyDamage(attackInfo, attackVO.Damages[i], false, true, null));
                    }
                    returnTweens = attackFlow;
                    waitDuration = 0.35f;
                    break;
                // Recovery effects use the Student-side effect info.
                case QuestSkillEffectResultType.RepairHp:
                    var repairHpVO = vo as SERRepairHpVO;
                    var repairHpTargets = repairHpVO.TargetStudentIds;
                    var repairHpInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Student);

                    var repairHpCollectionConfig = new GoTweenCollectionConfig().setId(1);
                    var repairHpFlow = new GoTweenFlow(repairHpCollectionConfig);
                    // Each healed student gets a character heal tween and a HUD heal tween with
                    // the same amount from Repairs[i], both starting at 0.
                    for (int i = 0; i < repairHpTargets.Count; ++i)
                    {
                        repairHpFlow.insert(0, charaParts[repairHpTargets[i]].StudentHeal(repairHpInfo, repairHpVO.Repairs[i], null));
                        repairHpFlow.insert(0, hudParts[repairHpTargets[i]].Heal(repairHpVO.Repairs[i], null));
                    }
                    returnTweens = repairHpFlow;
                    waitDuration = 0.35f;
                    break;
                case QuestSkillEffectResultType.RepairSp:
                    var repairSpVO = vo as SERRepairSpVO;
                    var repairSpTargets = repairSpVO.TargetStudentIds;
                    var repairSpInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Student);

                    var repairSpCollectionConfig = new GoTweenCollectionConfig().setId(1);
                    var repairSpFlow = new GoTweenFlow(repairSpCollectionConfig);
                    for (int i = 0; i < repairSpTargets.Count; ++i)
                    {
                        // Same pattern as the HP case, using the RepairTp tweens on both the
                        // character and the HUD.
                        repairSpFlow.insert(0, charaParts[repairSpTargets[i]].RepairTp(repairSpInfo, repairSpVO.Repairs[i], null));
                        repairSpFlow.insert(0, hudParts[repairSpTargets[i]].RepairTp(repairSpVO.Repairs[i], null));
                    }
                    returnTweens = repairSpFlow;
                    waitDuration = 0.35f;
                    break;
                case QuestSkillEffectResultType.OffenseBuff:
                case QuestSkillEffectResultType.OffenseDebuff:
                    // Buff and debuff share a case; the runtime type of vo decides the side, and
                    // anything that is not the student type is cast to the enemy type. IsBuff and
                    // RemainTurn come from the VO, and waitDuration is left as it was.
                    if (vo is SERStudentOffenseBuffVO)
                    {
                        var studentEffectInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Student);
                        var studentOffenceBuffVO = vo as SERStudentOffenseBuffVO;

                        returnTweens = GetStudentBuffDebuff(
                            studentOffenceBuffVO.TargetStudentIds, studentEffectInfo
                            , vo.ResultType, studentOffenceBuffVO.IsBuff, studentOffenceBuffVO.RemainTurn, charaParts, hudParts);
                    }
                    else
                    {
                        var enemyBuffInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Enemy);
                        var enemyOffenceBuffVO = vo as SEREnemyOffenseBuffVO;

                        returnTweens = GetEnemyBuffDebuff(
                            enemyOffenceBuffVO.TargetEnemyIndexes, enemyBuffInfo
                            , vo.ResultType, enemyOffenceBuffVO.IsBuff, enemyOffenceBuffVO.RemainTurn, charaParts, hudParts);
                    }
                    break;
                case QuestSkillEffectResultType.DefenceBuff:
                case QuestSkillEffectResultType.DefenceDebuff:
                    // Same split as the offense case, with the defence VO types.
                    if (vo is SERStudentDefenceBuffVO)
                    {
                        var studentEffectInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Student);
                        var studentDefenceBuffVO = vo as SERStudentDefenceBuffVO;

                        returnTweens = GetStudentBuffDebuff(
                            studentDefenceBuffVO.TargetStudentIds, studentEffectInfo
                            , vo.ResultType, studentDefenceBuffVO.IsBuff, studentDefenceBuffVO.RemainTurn, charaParts, hudParts);
                    }
                    else
                    {
                        var enemyBuffInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Enemy);
                        var enemyDefenceBuffVO = vo as SEREnemyDefenceBuffVO;

                        returnTweens = GetEnemyBuffDebuff(
                            enemyDefenceBuffVO.TargetEnemyIndexes, enemyBuffInfo
                            , vo.ResultType, enemyDefenceBuffVO.IsBuff, enemyDefenceBuffVO.RemainTurn, charaParts, hudParts);
                    }
                    break;
                case QuestSkillEffectResultType.CriticalPowerBuff:
                case QuestSkillEffectResultType.CriticalPowerDebuff:
                    // The critical power and critical rate cases repeat this split with their own
                    // VO types.
                    if (vo is SERStudentCriticalPowerBuffVO)
                    {
                        var studentEffectInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Student);
                        var studentCriticalPowerBuffVO = vo as SERStudentCriticalPowerBuffVO;

                        returnTweens = GetStudentBuffDebuff(
                            studentCriticalPowerBuffVO.TargetStudentIds, studentEffectInfo
                            , vo.ResultType, studentCriticalPowerBuffVO.IsBuff, studentCriticalPowerBuffVO.RemainTurn, charaParts, hudParts);
                    }
                    else
                    {
                        var enemyBuffInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Enemy);
                        var enemyCriticalPowerBuffVO = vo as SEREnemyCriticalPowerBuffVO;

                        returnTweens = GetEnemyBuffDebuff(
                            enemyCriticalPowerBuffVO.TargetEnemyIndexes, enemyBuffInfo
                            , vo.ResultType, enemyCriticalPowerBuffVO.IsBuff, enemyCriticalPowerBuffVO.RemainTurn, charaParts, hudParts);
                    }
                    break;
                case QuestSkillEffectResultType.CriticalRateBuff:
                case QuestSkillEffectResultType.CriticalRateDebuff:
                    if (vo is SERStudentCriticalRateBuffVO)
                    {
                        var studentEffectInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType && s.EffectTarget == QuestSkillEffectTarget.Student);
                        var studentCriticalRateBuffVO = vo as SERStudentCriticalRateBuffVO;

                        returnTweens = GetStudentBuffDebuff(
                            studentCriticalRateBuffVO.TargetStudentIds, studentEffectInfo
                            , vo.ResultType, studentCriticalRateBuffVO.IsBuff, studentCriticalRateBuffVO.RemainTurn, charaParts, hudParts);
                    }
                    else
                    {
                        var enemyBuffInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Enemy);
                        var enemyCriticalPowerRateVO = vo as SEREnemyCriticalRateBuffVO;

                        returnTweens = GetEnemyBuffDebuff(
                            enemyCriticalPowerRateVO.TargetEnemyIndexes, enemyBuffInfo
                            , vo.ResultType, enemyCriticalPowerRateVO.IsBuff, enemyCriticalPowerRateVO.RemainTurn, charaParts, hudParts);
                    }
                    break;
                case QuestSkillEffectResultType.Barrier:
                    var barrierVO = vo as SERBarrierVO;
                    var students = model.AllStudents;
                    var barrierTargets = barrierVO.TargetStudentIds;
                    var barrierInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Student);

                    // Each target contributes up to two tweens, HUD first then character, always
                    // marked as a buff; null tweens are skipped.
                    var tmpList = new List<AbstractGoTween>();
                    for (int i = 0; i < barrierTargets.Count; ++i)
                    {
                        var appointTween = hudParts[barrierTargets[i]].AddSkillEffect(vo.ResultType, true, barrierVO.RemainTurn, null);
                        if (appointTween != null) tmpList.Add(appointTween);
                        appointTween = charaParts[barrierTargets[i]].AddSkillEffectStudent(barrierInfo, vo.ResultType, true, barrierVO.RemainTurn, null);
                        if (appointTween != null) tmpList.Add(appointTween);
                    }
                    // A flow is made only if at least one tween came back; otherwise the barrier
                    // yields null.
                    if (tmpList.Count > 0)
                    {
                        var barrierCollectionConfig = new GoTweenCollectionConfig().setId(1);
                        var barrierFlow = new GoTweenFlow(barrierCollectionConfig);
                        for (int i = 0; i < tmpList.Count; ++i)
                        {
                            barrierFlow.insert(0, tmpList[i]);
                        }
                        returnTweens = barrierFlow;
                    }
                    break;
                case QuestSkillEffectResultType.Provocation:
                    var provocationVO = vo as SERProvocationVO;
                    // The info lookup uses the Student side, as in the barrier and hide cases.
                    var provocationInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Student);

                    var tWeens = new List<AbstractGoTween>();
                    // Provocation has a single target, so at most three tweens are gathered: HUD
                    // add, character add and the optional removal.
                    var tween = hudParts[provocationVO.TargetStudentId].AddSkillEffect(vo.ResultType, true, provocationVO.RemainTurn, null);
                    if (tween != null) tWeens.Add(tween);
                    tween = charaParts[provocationVO.TargetStudentId].AddSkillEffectStudent(provocationInfo, vo.ResultType, true, provocationVO.RemainTurn, null);
                    if (tween != null) tWeens.Add(tween);

                    //隠密解除処理
                    if (provocationVO.ResetStudentId.HasValue)
                    {
                        // When ResetStudentId is set, that student's HUD Hide marker is removed
                        // alongside the new provocation; only the HUD side gets a removal tween.
                        tween = hudParts[provocationVO.ResetStudentId.Value].RemoveSkillEffect(QuestSkillEffectResultType.Hide, true, null);
                        if (tween != null) tWeens.Add(tween);
                    }

                    // The flow is built only if at least one tween came back, otherwise the result
                    // stays null.
                    if (tWeens.Count > 0)
                    {
                        var provocationCollectionConfig = new GoTweenCollectionConfig().setId(1);
                        var provocationFlow = new GoTweenFlow(provocationCollectionConfig);
                        for (int i = 0; i < tWeens.Count; ++i)
                        {
                            provocationFlow.insert(0, tWeens[i]);
                        }
                        returnTweens = provocationFlow;
                    }
                    break;
                case QuestSkillEffectResultType.Hide:
                    var hideVO = vo as SERHideVO;
                    var hideInfo = skillEffectInfos.FirstOrDefault(s => s.EffectType == effectType
                            && s.EffectTarget == QuestSkillEffectTarget.Student);

                    var hideTweens = new List<AbstractGoTween>();
                    var hideTween = hudParts[hideVO.TargetStudentId].AddSkillEffect(vo.ResultType, true, hideVO.RemainTurn, null);
                    if (hideTween != null) hideTweens.Add(hideTween);
                    hideTween = charaParts[hideVO.TargetStudentId].AddSkillEffectStudent(hideInfo, vo.ResultType, true, hideVO.RemainTurn, null);
                    if (hideTween != null) hideTweens.Add(hideTween);

                    //挑発解除処理
                    if (hideVO.ResetStudentId.HasValue)
                    {
                        // Mirror of the provocation case: hiding one student removes the
                        // Provocation marker from the HUD of ResetStudentId.
                        hideTween = hudParts[hideVO.ResetStudentId.Value].RemoveSkillEffect(QuestSkillEffectResultType.Provocation, true, null);
                        if (hideTween != null) hideTweens.Add(hideTween);
                    }

                    if (hideTweens.Count > 0)
                    {
                        var hideCollectionConfig = new GoTweenCollectionConfig().setId(1);
                        var hideFlow = new GoTweenFlow(hideCollectionConfig);
                        for (int i = 0; i < hideTweens.Count; ++i)
                        {
                            hideFlow.insert(0, hideTweens[i]);
                        }
                        returnTweens = hideFlow;
                    }
                    break;
                default:
                    // Any other result type throws, so a new result type needs its own case before
                    // it reaches here.
                    throw new System.NotImplementedException();
            }

            return returnTweens;
        }

        /// <summary>
        /// Builds one parallel flow of buff or debuff markers for students, or returns null if
        /// neither the HUD nor the character part gives a tween. For example, two students where
        /// the second character returns null give a flow of three tweens.
        /// </summary>
        static AbstractGoTween GetStudentBuffDebuff(List<long> ids, SkillEffectInfo skillEffectInfo
            , QuestSkillEffectResultType effecType, bool isBuff, int remainTurn
            , QuestCharacterParts charaParts, QuestHudParts hudParts)
        {
            var tmpList = new List<AbstractGoTween>();
            for (int i = 0; i < ids.Count; ++i)
            {
                AbstractGoTween tween = hudParts[ids[i]].AddSkillEffect(effecType, isBuff, remainTurn, null);
                // The HUD tween is asked for first, then the character tween; either may be null
                // and is skipped.
                if (tween != null)
                {
                    tmpList.Add(tween);
                }
                tween = charaParts[ids[i]].AddSkillEffectStudent(skillEffectInfo, effecType, isBuff, remainTurn, null);
                if (tween != null)
                {
                    tmpList.Add(tween);
                }
            }

            if (tmpList.Count > 0)
            {
                var studentBuffCollectionConfig = new GoTweenCollectionConfig().setId(1);
                var studentBuffFlow = new GoTweenFlow(studentBuffCollectionConfig);
                for (int i = 0; i < tmpList.Count; ++i)
                {
                    // All children go in at time 0, so the markers on every student appear
                    // together.
                    studentBuffFlow.insert(0, tmpList[i]);
                }

                return studentBuffFlow;
            }

            return null;
        }

        /// <summary>
        /// Takes enemy indexes as int, while the student variant takes long ids; charaParts is
        /// indexed by both.
        /// </summary>
        static AbstractGoTween GetEnemyBuffDebuff(List<int> ids, SkillEffectInfo skillEffectInfo
            , QuestSkillEffectResultType effecType, bool isBuff, int remainTurn
            , QuestCharacterParts charaParts, QuestHudParts hudParts)
        {
            var tmpList = new List<AbstractGoTween>();
            for (int i = 0; i < ids.Count; ++i)
            {
                // Enemies get only a character-side tween from AddSkillEffectStudent; no HUD tween
                // is requested for them.
                AbstractGoTween tween = charaParts[ids[i]].AddSkillEffectStudent(skillEffectInfo, effecType, isBuff, remainTurn, null);
                if (tween != null)
                {
                    tmpList.Add(tween);
                }
            }

            // With no tweens the caller gets null rather than an empty flow.
            if (tmpList.Count > 0)
            {
                var enemyBuffCollectionConfig = new GoTweenCollectionConfig().setId(1);
                var enemyBuffFlow = new GoTweenFlow(enemyBuffCollectionConfig);
                for (int i = 0; i < tmpList.Count; ++i)
                {
                    // Enemy markers likewise start together at time 0.
                    enemyBuffFlow.insert(0, tmpList[i]);
                }
                return enemyBuffFlow;
            }

            return null;
        }
    }
}

/*
 * Runs a turn-based quest battle on the client: checks the quest cost and asks the server to start
 * a battle, then resolves player commands (skill, linked yokai attack, resurrection, give up) by
 * changing the shared BattleVO. Each command also builds a list of BattleCommandResultVO entries
 * that the caller plays back. An attack runs cross point gain, intimacy, a pre-attack phase chosen
 * by the linked cards' attack types, a same-card yokai skill, normal student hits and then enemy
 * actions. It stops early at TurnEnd as soon as the current wave is cleared. TurnEnd moves to the
 * next wave, ticks buffs, draws the next hand and logs the results; when the battle is over it
 * saves to the server and builds a BattleResultVO from before and after data. All battle state
 * lives in BattleVO (command and result logs, EjectOrder, Formation,
 * CurrentWave.TargetEnemyIndex), and account state lives in DataStore.
 */
using System;
using System.Collections.Generic;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM
{
/// <summary>
/// Stateless entry point: every method works on the BattleVO passed in, or on DataStore, and keeps
/// no fields of its own.
/// </summary>
public static class BattleQuestDM
{
    /// <summary>
    /// The local checks only reject early; the server still answers with QuestNotOpen,
    /// NotEnoughResource or NotEnoughMaxStamina, and each is routed to its own handler. On success
    /// the callback receives the new BattleVO only after the first hand is drawn and item counts
    /// are updated.
    /// </summary>
    public static void Start(QuestVO quest, DeckVO deck,
        Action<BattleVO> callback, Action onQuestNotOpen,
        Action onNotEnoughResource, Action onNotEnoughMaxStamina)
    {
        // A quest with a ConsumeItem is checked only against that item; stamina is not looked at
        // in that case.
        if (quest.ConsumeItem != null)
        {
            ItemVO item = ItemDM.GetItem(quest.ConsumeItem.Id);
            // An item the user does not own comes back null and counts as not enough. Needing 3
            // while holding 2 also fails; holding exactly 3 passes.
            if (item == null || quest.ConsumeItem.Amount > item.Amount)
            {
                onNotEnoughResource();
                return;
            }
        }
        else
        {
            // Equal values pass: a cost of 10 with stamina 10 is allowed.
            if (quest.ConsumeResourceAmount > UserDM.Stamina)
            {
                onNotEnoughResource();
                return;
            }
        }

        ProductServerConnection.ApiCall(new BattleStartRequest(quest.QuestMId, deck.Index),
            (BattleStartResponse res) =>
            {
                var battle = new BattleVO(res.BattleSaveData);
                // When the save data is not initialized, the first hand is drawn here with
                // isNeedHasIntimacyCard false, so no card in the opening hand gets the intimacy
                // bonus. Later attacks index into CurrentEjectedYokaiCards and need this hand.
                if (!battle.IsInitialized)
                {
                    EjectYokai(battle, false);
                }
                // The consumed item is written back to DataStore before the callback, so the UI
                // reads the reduced amount.
                if (res.UpdatedItem != null)
                {
                    DataStore.Instance.ItemData.Update(res.UpdatedItem);
                }
                callback.SafeInvoke(battle);
            },
            new Dictionary<ApplicationError, Action<BattleStartResponse>>() {
                { ApplicationError.QuestNotOpen, res => onQuestNotOpen() },
                { ApplicationError.NotEnoughResource, res => onNotEnoughResource() },
                { ApplicationError.NotEnoughMaxStamina, res => onNotEnoughMaxStamina() }
            }
        );
    }

    /// <summary>
    /// Finds the living student by id and the skill in that student's three skill slots. Each
    /// effect runs in order through ExecuteSkillEffect, with the student's Offense and id as the
    /// target for single-student effects. SP is charged and the skill is marked used only after all
    /// effects. The turn ends only if the wave is cleared; otherwise the player may keep issuing
    /// commands in the same turn.
    /// </summary>
    public static void ExecuteSkill(BattleVO battle, long studentId, int skillMId,
        Action<BattleVO, List<BattleCommandResultVO>> callback)
    {
        var student = battle.Formation.Where(s => s != null && !s.IsDead && s.Id == studentId).FirstOrDefault();

        QuestSkillVO[] cardSkills =
        {
            student.QuestSkill1VO, student.QuestSkill2VO, student.QuestSkill3VO
        };

        QuestSkillVO skill = cardSkills.Where(s => s != null && s.QuestSkillMId == skillMId).FirstOrDefault();

        // A skill can be used once per turn per student, and SP equal to the cost is enough: Sp 30
        // with cost 30 passes and leaves 0.
        if (student.UsedSkillMIdInThisTurn.Contains(skillMId) || student.Sp < skill.Sp)
        {
            throw new Exception("Can not use skill: {0}");
        }

        // The command is logged with the target index as it stands before the effects, which may
        // later move to another enemy.
        battle.CurrentCommandLogs.Add(BattleCommandVO.CreateSkill(battle.CurrentWave.TargetEnemyIndex, studentId, skillMId));

        var effectRes = new List<SkillEffectResultVO>();

        var turn = skill.EffectTurn;

        var enemies = battle.CurrentWave.Enemies;
        // Snapshot of living enemy indexes before any effect, so only enemies killed by this skill
        // are reported as dead.
        var enemyIndexList = new List<int>(enemies.Where(e => e != null && !e.IsDead).Select(e => e.Index));

        skill.Effects.ForEach(e =>
            effectRes.Add(ExecuteSkillEffect(battle,
                                             student.Offense,
                                             turn,
                                             e,
                                             studentId))
        );

        // Enemy Index values are used as positions in the Enemies list here, and the same holds in
        // the other dead-enemy checks below.
        var deadEnemies = enemyIndexList.Where(i => enemies[i].IsDead).ToList();
        var results = new List<BattleCommandResultVO>();

        if (0 < deadEnemies.Count)
        {
            results.Add(new BCREnemyDeadVO(deadEnemies));
            // 倒したenemyが対象のenemyだったときは対象を変える
            if (deadEnemies.Contains(battle.CurrentWave.TargetEnemyIndex))
            {
                SelectTargetEnemy(battle);
            }
        }

        // Cost and usage are applied after the effects, so a RepairSp effect on the caster is
        // clamped first and the cost is subtracted afterwards.
        student.UsedSkillMIdInThisTurn.Add(skillMId);
        student.Sp -= skill.Sp;

        results.Add(new BCRStudentUseSkillVO(student.Id, skill.QuestSkillMId, effectRes));

        // All results of one command go into the log as a single list.
        battle.CurrentCommandResultLogs.Add(results);

        if (battle.IsCurrentWaveEnemyDead)
        {
            // The eject order is refreshed with an empty list here, the same call the attack path
            // makes in ExecutePreAttack with the linked indexes.
            battle.RefreshEjectOrder(new List<int>());
            TurnEnd(battle, results, callback, false);
        }
        else
        {
            // The wave is still alive: no buff tick, no new hand and no turn increment, so the
            // current hand stays available for the attack.
            callback.SafeInvoke(battle, results);
        }
    }

    /// <param name="enemyIndex">倒したenemyが対象のenemyだったときは、 -1 を渡して生存しているenemy全体から抽選する</param>
    /// <returns>生存しているenemyが存在しなかったら false が返される</returns>
    public static bool SelectTargetEnemy(BattleVO battle, int enemyIndex = -1)
    {
        // An explicit index is taken as it is, with no range or alive check. Only -1 triggers the
        // search, which picks the lowest-index living enemy: for [dead, null, alive] it picks 2.
        // When nothing is alive it returns false and leaves TargetEnemyIndex unchanged.
        if (enemyIndex != -1)
        {
            battle.CurrentWave.TargetEnemyIndex = enemyIndex;
            return true;
        }
        else
        {
            for (int i = 0; i < battle.CurrentWave.Enemies.Count; ++i)
            {
                var enemy = battle.CurrentWave.Enemies[i];

                if (enemy != null && !enemy.IsDead)
                {
                    battle.CurrentWave.TargetEnemyIndex = i;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// linkedYokaiIndexes holds hand positions in the order the player linked them; position k is
    /// paired with the k-th living student in Formation. The cross point outcome, ejection refresh
    /// and all phase results feed into one results list that TurnEnd logs.
    /// </summary>
    public static void ExecuteAttack(BattleVO battle, List<int> linkedYokaiIndexes,
        Action<BattleVO, List<BattleCommandResultVO>> callback)
    {
        battle.CurrentCommandLogs.Add(BattleCommandVO.CreateAttack(battle.CurrentWave.TargetEnemyIndex, linkedYokaiIndexes));

        var results = new List<BattleCommandResultVO>();

        // Gain is the number of out-of-order picks, so linking cards in ascending hand order earns
        // nothing.
        int addCrossPointCount = CalcAddCrossPoint(linkedYokaiIndexes);
        bool isUsedCrossPoint = false;
        // Reaching the limit caps the gain at what was missing and empties the gauge. With limit
        // 10, CrossPoint 8 and gain 3, the reported gain becomes 2 and CrossPoint becomes 0.
        // isUsedCrossPoint then makes TurnEnd give one card of the next hand extra intimacy.
        if (AppParameter.CrossPointLimit <= battle.CrossPoint + addCrossPointCount)
        {
            isUsedCrossPoint = true;
            addCrossPointCount = AppParameter.CrossPointLimit - battle.CrossPoint;
            battle.CrossPoint = 0;
        }
        else
        {
            battle.CrossPoint += addCrossPointCount;
        }

        var yokais = battle.CurrentEjectedYokaiCards;
        int yokaiIndex = 0;
        int formationIndex = 0;
        long addIntimacyStudentId = 0;
        int baseExp = 0;
        // At most one student gains intimacy per attack: the first living student, in formation
        // order, whose linked card has intimacy and who is still below max including pending
        // AdditionalIntimacy.
        foreach (var student in battle.Formation.Where(s => s != null && !s.IsDead))
        {
            // formationIndex counts living students only, matching how linkedYokaiIndexes is
            // paired everywhere else.
            yokaiIndex = linkedYokaiIndexes[formationIndex];
            if (yokais[yokaiIndex].HasIntimacy && !student.IsMaxIntimacy &&
                (student.MaxIntimacy > student.Intimacy + student.AdditionalIntimacy))
            {
                addIntimacyStudentId = student.Id;
                baseExp = yokais[yokaiIndex].Intimacy;
                student.AdditionalIntimacy += yokais[yokaiIndex].Intimacy;
                break;
            }
            ++formationIndex;
        }

        if (0 < addCrossPointCount)
        {
            results.Add(new BCRCrossPoint(addCrossPointCount));
        }

        // The intimacy result is emitted only when both the gained amount and the student id are
        // positive.
        if (0 < baseExp && 0 < addIntimacyStudentId)
        {
            results.Add(new BCRAddIntimacy(baseExp, addIntimacyStudentId));
        }

        // Each phase can clear the wave; the check after each one skips the remaining phases,
        // including enemy attacks, when no enemy is left.
        results.AddRange(ExecutePreAttack(battle, linkedYokaiIndexes));
        if (battle.IsCurrentWaveEnemyDead)
        {
            TurnEnd(battle, results, callback, isUsedCrossPoint);
            return;
        }

        results.AddRange(ExecuteSpecialYokaiAttack(battle, linkedYokaiIndexes));
        if (battle.IsCurrentWaveEnemyDead)
        {
            TurnEnd(battle, results, callback, isUsedCrossPoint);
            return;
        }

        // 特殊攻撃じゃないときはNormalAttackする
        if (linkedYokaiIndexes.Count < 3 || linkedYokaiIndexes.Any(i => battle.CurrentEjectedYokaiCards[i].AttackType != BattleYokaiAttackType.Power))
        {
            // Normal hits are skipped only for a three-card all-Power link, whose pre-attack
            // already struck every living enemy.
            results.AddRange(ExecuteNormalAttack(battle, linkedYokaiIndexes));
            if (battle.IsCurrentWaveEnemyDead)
            {
                TurnEnd(battle, results, callback, isUsedCrossPoint);
                return;
            }
        }

        // Enemies act only when the wave survives all student phases.
        results.AddRange(ExecuteEnemyAttack(battle, linkedYokaiIndexes));
        TurnEnd(battle, results, callback, isUsedCrossPoint);
    }

    /// <summary>
    /// Restores every non-null student in Students, not just those in Formation, to full HP and max
    /// SP with no buffs. It then puts the first three students back into the formation slots. The
    /// callback runs only inside the server save handler, after user status is updated; no TurnEnd,
    /// hand draw or turn increment happens.
    /// </summary>
    public static void ExecuteResurrection(BattleVO battle,
        Action<BattleVO, List<BattleCommandResultVO>> callback)
    {
        battle.CurrentCommandLogs.Add(BattleCommandVO.CreateResurrection());

        foreach (var student in battle.Students.Where(s => s != null))
        {
            student.Hp = student.MaxHp;
            student.Sp = AppParameter.BattleMaxSp;
            student.Buffs.Clear();
        }

        // Students needs at least three entries, and slots 0 to 2 are filled in Students order,
        // whichever students had been swapped in.
        battle.Formation[0] = battle.Students[0];
        battle.Formation[1] = battle.Students[1];
        battle.Formation[2] = battle.Students[2];

        var res = new List<BattleCommandResultVO>() { new BCRResurrection() };
        battle.CurrentCommandResultLogs.Add(res);

        ProductServerConnection.ApiCall(new BattleSaveRequest(battle.ToSerializableObject()),
            (BattleSaveResponse saveResponse) =>
            {
                DataStore.Instance.UserData.Update(saveResponse.UpdatedUserStatus);
                callback(battle, res);
            }
        );
    }

    /// <summary>
    /// Sends the serialized battle and only updates user status before calling back; no result
    /// entries are produced.
    /// </summary>
    public static void ExecuteGiveUp(BattleVO battle, Action callback)
    {
        ProductServerConnection.ApiCall(new BattleGiveUpRequest(battle.ToSerializableObject()),
            (BattleGiveUpResponse res) =>
            {
                DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
                callback();
            }
        );
    }

    /// <summary>
    /// EffectValue is a percentage where 100 is neutral: 120 counts as a buff for the acting
    /// enemies and 80 as a debuff aimed at students. Exactly 100 counts as a buff.
    /// </summary>
    public static bool CalcIsBuff(int effectValue)
    {
        return 100 <= effectValue;
    }

    #region private

    /// <summary>
    /// Draws YokaiNumInDeck cards by popping EjectOrder; each entry carries the attack type (A) and
    /// a position in battle.Yokais (B). If the stack runs dry mid-hand, ResetEjectOrder refills it
    /// and the rest is popped. With two entries left and a hand of five, two come before the reset
    /// and three after it. The new hand is appended to EjectedYokaiCardLogs.
    /// </summary>
    private static void EjectYokai(BattleVO battle, bool isNeedHasIntimacyCard)
    {
        var selected = new List<BattleEjectedYokaiVO>();

        for (int i = 0; i < AppParameter.YokaiNumInDeck; ++i)
        {
            // The loop always runs YokaiNumInDeck times but pops only while entries remain, so an
            // empty stack leaves selected short rather than failing.
            if (0 < battle.EjectOrder.Count)
            {
                Tuple<BattleYokaiAttackType, int> yokai = battle.EjectOrder.Pop();
                selected.Add(new BattleEjectedYokaiVO(battle.Yokais[yokai.B], yokai.A));
            }
        }

        if (selected.Count < AppParameter.YokaiNumInDeck)
        {
            battle.ResetEjectOrder();

            while (selected.Count < AppParameter.YokaiNumInDeck)
            {
                Tuple<BattleYokaiAttackType, int> yokai = battle.EjectOrder.Pop();
                selected.Add(new BattleEjectedYokaiVO(battle.Yokais[yokai.B], yokai.A));
            }
        }

        if (isNeedHasIntimacyCard)
        {
            // Shuffle followed by FirstOrDefault picks one random card of the new hand for the
            // intimacy bonus.
            selected.Shuffle().FirstOrDefault().UpdateImtimacy(AppParameter.BattleAdditionalIntimacy);
        }

        battle.EjectedYokaiCardLogs.Add(selected);
    }

    private static List<BattleCommandResultVO> ExecutePreAttack(BattleVO battle, List<int> linkedYokaiIndexes)
    {
        // 電子飛車(パワータイプ連携)では1枚目の妖怪も含めて3枚の妖怪が必要
        battle.RefreshEjectOrder(linkedYokaiIndexes);
        // Fewer than three linked cards always give the per-student SP repair. Three or more
        // choose one of four outcomes by type, checked in this order: all Power, all Skill, all
        // Luck, then the same card throughout.
        var results = new List<BattleCommandResultVO>();

        if (linkedYokaiIndexes.Count < 3)
        {
            results.Add(ExecutePreNormalAttack(battle, linkedYokaiIndexes));
            return results;
        }

        var ejectedCards = battle.CurrentEjectedYokaiCards;
        // 電子飛車
        if (linkedYokaiIndexes.All(i => ejectedCards[i].AttackType == BattleYokaiAttackType.Power))
        {
            // Total offense pairs Formation slot i with hand card i by position, not with the
            // linked order, and the sum is halved.
            int attackdPower = CalcOffense(battle.Formation, battle.CurrentEjectedYokaiCards);

            var targetEnemies = new List<int>();
            var damages = new List<int>();
            var repair = RepairSpAllMainStudent(battle, AppParameter.BattleRepairSpSelectPower);

            // The jet stream result is added before its target and damage lists are filled by the
            // loop below.
            results.Add(new BCRJetStreamAttackVO(targetEnemies, damages, repair.A, repair.B));

            foreach (var enemy in battle.CurrentWave.Enemies.Where(e => e != null && !e.IsDead))
            {
                // Jet stream damage uses only the enemy's Defence, never a critical, and a Barrier
                // enemy takes 0.
                int damage = enemy.Barrier ? 0 : CalcDamage(attackdPower, enemy.Defence);
                enemy.Hp -= damage;
                targetEnemies.Add(enemy.Index);
                damages.Add(damage);
            }

            var deadEnemyIndexes = targetEnemies.Where(i => battle.CurrentWave.Enemies[i].IsDead).ToList();

            if (0 < deadEnemyIndexes.Count)
            {
                results.Add(new BCREnemyDeadVO(deadEnemyIndexes));
                // 倒したenemyが対象のenemyだったときは対象を変える
                if (deadEnemyIndexes.Contains(battle.CurrentWave.TargetEnemyIndex))
                {
                    SelectTargetEnemy(battle);
                }
            }
        }
        // シールドドラゴン
        else if (linkedYokaiIndexes.All(i => ejectedCards[i].AttackType == BattleYokaiAttackType.Skill))
        {
            // All-Skill links only restore SP to every living formation student, with the
            // all-skill amount.
            var repair = RepairSpAllMainStudent(battle, AppParameter.BattleRepairSpAllSelectSkill);
            results.Add(new BCRRepairSPVO(repair.A, repair.B));
        }
        // ラッキーマン
        else if (linkedYokaiIndexes.All(i => ejectedCards[i].AttackType == BattleYokaiAttackType.Luck))
        {
            // All-Luck links add one extra luck step and raise the normal luck count by the number
            // of linked cards, capped at BattleMaxLuckUpCount: count 3 with 3 links and a cap of 5
            // gives 5.
            battle.AdditionalLuckCount++;
            battle.NormalLuckCount = Mathf.Min(battle.NormalLuckCount + linkedYokaiIndexes.Count, AppParameter.BattleMaxLuckUpCount);

            var repair = RepairSpAllMainStudent(battle, AppParameter.BattleRepairSpSelectLuck);
            results.Add(new BCRLuckVO(battle.CurrentAdditionalLuckData, repair.A, repair.B));
        }
        // 同じ妖怪なら
        else
        {
            // Mixed types with three or more cards: if any card master differs from the first,
            // this falls back to the plain per-student repair.
            var firstYokai = ejectedCards[linkedYokaiIndexes[0]];
            for (int i = 1; i < linkedYokaiIndexes.Count; ++i)
            {
                if (ejectedCards[linkedYokaiIndexes[i]].CardVO.CardMId != firstYokai.CardVO.CardMId)
                {
                    results.Add(ExecutePreNormalAttack(battle, linkedYokaiIndexes));
                    return results;
                }
            }

            // ExecutePreNormalAttack only returns BCRPreStudentAttackVO, so the cast holds. Its
            // targets and repairs are reused to report the same-card yokai skill that
            // ExecuteSpecialYokaiAttack resolves next.
            var resultAttack = ExecutePreNormalAttack(battle, linkedYokaiIndexes) as BCRPreStudentAttackVO;
            results.Add(new BCRPreYokaiSkillVO(firstYokai.CardVO, resultAttack.TargetStudentIds, resultAttack.Repairs));
        }

        return results;
    }

    /// <summary>
    /// Restores SP to each living formation student according to the type of the hand card linked
    /// at that student's position. A Luck card also raises NormalLuckCount by 1 up to the cap.
    /// linkedYokaiIndexes needs at least as many entries as there are living students.
    /// </summary>
    private static BattleCommandResultVO ExecutePreNormalAttack(BattleVO battle, List<int> linkedYokaiIndexes)
    {
        var ejectedCards = battle.CurrentEjectedYokaiCards;
        var studentIds = new List<long>();
        var repairs = new List<int>();
        int linkedYokaiIndex = 0;

        foreach (var student in battle.Formation.Where(s => s != null && !s.IsDead))
        {
            int repair = 0;

            switch (ejectedCards[linkedYokaiIndexes[linkedYokaiIndex]].AttackType)
            {
            case BattleYokaiAttackType.Power:
                repair = AppParameter.BattleRepairSpSelectPower;
                break;
            case BattleYokaiAttackType.Skill:
                repair = AppParameter.BattleRepairSpSelectSkill;
                break;
            case BattleYokaiAttackType.Luck:
                battle.NormalLuckCount = Mathf.Min(battle.NormalLuckCount + 1, AppParameter.BattleMaxLuckUpCount);
                repair = AppParameter.BattleRepairSpSelectLuck;
                break;
            }

            // SP is added here without the BattleMaxSp clamp that the RepairSp skill effect uses.
            student.Sp += repair;

            studentIds.Add(student.Id);
            repairs.Add(repair);

            ++linkedYokaiIndex;
        }

        return new BCRPreStudentAttackVO(studentIds, repairs);
    }

    /// <summary>
    /// Each living student strikes the current target in formation order with their linked card.
    /// When the target dies, the next living enemy becomes the target, so later students continue
    /// on it. The loop stops as soon as no enemy remains.
    /// </summary>
    private static List<BattleCommandResultVO> ExecuteNormalAttack(BattleVO battle, List<int> linkedYokaiIndexes)
    {
        var results = new List<BattleCommandResultVO>();
        int linkedYokaiIndex = 0;
        foreach (var student in battle.Formation.Where(s => s != null && !s.IsDead))
        {
            var linkedYokai = battle.CurrentEjectedYokaiCards[linkedYokaiIndexes[linkedYokaiIndex]];
            ++linkedYokaiIndex;

            // 回避
            bool isHit = battle.CurrentWave.TargetEnemy.Avoidance <= UnityEngine.Random.Range(0, 100);

            // The roll is 0 to 99 and a hit needs Avoidance at or below it: Avoidance 30 hits on
            // 30 to 99, which is 70 percent. Avoidance 0 always hits. A miss is still reported
            // with 0 damage.
            if (!isHit)
            {
                results.Add(new BCRStudentAttackVO(student.Id, linkedYokai.AttackType, battle.CurrentWave.TargetEnemyIndex, 0, false, isHit));
                continue;
            }

            // クリティカル
            int critical = CalcCritical(student);

            // critical is a percent multiplier (100 is normal) fed into CalcDamage; a Barrier on
            // the target makes the hit 0 but it is still reported.
            int damage = battle.CurrentWave.TargetEnemy.Barrier ? 0 : CalcDamage(student, linkedYokai, battle.CurrentWave.TargetEnemy, critical);
            battle.CurrentWave.TargetEnemy.Hp -= damage;

            // The critical flag is derived from critical != 100, so a critical power of exactly
            // 100 is shown as a normal hit.
            results.Add(new BCRStudentAttackVO(student.Id, linkedYokai.AttackType, battle.CurrentWave.TargetEnemyIndex, damage, critical != 100, isHit));

            if (!battle.CurrentWave.TargetEnemy.IsDead)
            {
                continue;
            }

            // The dead result reports the index before retargeting, which is the enemy that just
            // died.
            results.Add(new BCREnemyDeadVO(new List<int>{battle.CurrentWave.TargetEnemyIndex}));

            if (!SelectTargetEnemy(battle))
            {
                // targetがnullになったらループ終了らしい
                return results;
            }
        }

        return results;
    }

    /// <summary>
    /// Runs only for links of three or more cards that all share one card master. It fires that
    /// card's QuestSkillVO effects using the card's Offense and reports enemies killed by them.
    /// Effects are called without a student id, so single-target student effects are rejected in
    /// ExecuteSkillEffect.
    /// </summary>
    private static List<BattleCommandResultVO> ExecuteSpecialYokaiAttack(BattleVO battle, List<int> linkedYokaiIndexes)
    {
        if (linkedYokaiIndexes.Count < 3)
        {
            return new List<BattleCommandResultVO>();
        }

        var ejectedYokais = battle.CurrentEjectedYokaiCards;
        var firstYokai = ejectedYokais[linkedYokaiIndexes[0]];

        for (int i = 1; i < linkedYokaiIndexes.Count; ++i)
        {
            if (ejectedYokais[linkedYokaiIndexes[i]].CardVO.CardMId != firstYokai.CardVO.CardMId)
            {
                return new List<BattleCommandResultVO>();
            }
        }

        var skillVO = firstYokai.CardVO;

        var skillRes = new List<SkillEffectResultVO>();
        var enemies = battle.CurrentWave.Enemies;
        // Snapshot of living enemies before the effects, so only enemies killed by this skill are
        // listed.
        var enemyIndexList = new List<int>(enemies.Where(e => e != null && !e.IsDead).Select(e => e.Index));
        foreach (var effect in skillVO.QuestSkillVO.Effects)
        {
            skillRes.Add(ExecuteSkillEffect(battle, skillVO.Offense, skillVO.QuestSkillVO.EffectTurn, effect));
        }

        // The skill result comes first in the list, followed by any dead-enemy result.
        var results = new List<BattleCommandResultVO>() { new BCRYokaiSkillVO(skillVO, skillRes) };

        var deadEnemies = enemyIndexList.Where(i => enemies[i].IsDead).ToList();
        if (0 < deadEnemies.Count)
        {
            results.Add(new BCREnemyDeadVO(deadEnemies));
            // 倒したenemyが対象のenemyだったときは対象を変える
            if (deadEnemies.Contains(battle.CurrentWave.TargetEnemyIndex))
            {
                SelectTargetEnemy(battle);
            }
        }

        return results;
    }

    /// <param name="targetStudentId">スキルやバフの対象が生徒のときは使用した人の id を、それ以外(必ず1人)のときは null を渡す</param>
    private static SkillEffectResultVO ExecuteSkillEffect(BattleVO battle, int cardOffense, int effectTurn, QuestSkillEffectVO skillEffect, long? targetStudentId = null)
    {
        // Resolves targets, then applies one effect. Single student: only the living formation
        // student with targetStudentId, and it throws without exactly one match. Single enemy: the
        // current target. Any other scope: every living formation student and every living enemy.
        // Attack, RepairHp and RepairSp return at once and store no buff. The other types build a
        // result and then store a buff on the targets.
        List<BattleStudentVO> targetStudents;
        List<long> targetStudentIds;
        List<BattleEnemyVO> targetBattleEnemies;
        List<int> targetEnemyIndexes;

        if (skillEffect.Scope == QuestSkillEffectScope.Single)
        {
            if (skillEffect.Target == QuestSkillEffectTarget.Student)
            {
                if (!targetStudentId.HasValue)
                {
                    throw new Exception("Yokai can't use QuestSkillEffectScope.Single. (targetStudentId is null)");
                }
                targetStudents = battle.Formation.Where(s => s != null && !s.IsDead && s.Id == targetStudentId.Value).ToList();
                targetStudentIds = new List<long>{targetStudentId.Value};
                targetBattleEnemies = null;
                targetEnemyIndexes = null;

                if (targetStudents.Count != 1)
                {
                    throw new Exception(string.Format("Not found: studentId:{0}", targetStudentId));
                }
            }
            else
            {
                targetStudents = null;
                targetStudentIds = null;
                targetBattleEnemies = new List<BattleEnemyVO>{battle.CurrentWave.TargetEnemy};
                targetEnemyIndexes = new List<int>{battle.CurrentWave.TargetEnemyIndex};
            }
        }
        else
        {
            targetStudents = new List<BattleStudentVO>(battle.Formation.Where(s => s != null && !s.IsDead));
            targetStudentIds = new List<long>(targetStudents.Select(s => s.Id));
            targetBattleEnemies = new List<BattleEnemyVO>(battle.CurrentWave.Enemies.Where(e => e != null && !e.IsDead));
            targetEnemyIndexes = new List<int>(targetBattleEnemies.Select(e => e.Index));
        }

        // Effect strength scales the card offense by EffectValue percent and divides by the
        // student offense weight: offense 200 with value 150 and weight 2 gives 150.
        int offense = CalcOffense(cardOffense, skillEffect);
        SkillEffectResultVO result;

        switch (skillEffect.EffectType)
        {
        case QuestSkillEffectType.Attack:
            var damages = new List<int>();

            foreach (var enemy in targetBattleEnemies)
            {
                // Skill damage ignores criticals; Barrier enemies take 0 and are still listed.
                int damage = enemy.Barrier ? 0 : CalcDamage(offense, enemy.Defence);
                enemy.Hp -= damage;
                damages.Add(damage);
            }

            return new SERAttackVO(targetEnemyIndexes, damages);

        case QuestSkillEffectType.RepairHp:
            var repairs = new List<int>();

            foreach (var student in targetStudents)
            {
                // Healing reuses the damage formula with no defence and no critical, so it varies
                // randomly and is at least 1.
                int repair = CalcDamage(offense);
                student.Hp += repair;
                repairs.Add(repair);
            }

            return new SERRepairHpVO(targetStudentIds, repairs);

        case QuestSkillEffectType.RepairSp:
            repairs = new List<int>();
            // SP restore uses the raw EffectValue, not the scaled offense. It is clamped at
            // BattleMaxSp, but the full value is reported: Sp 90 plus 30 with a max of 100 becomes
            // 100, reported as 30.
            int repairValue = skillEffect.EffectValue;

            foreach (var student in targetStudents)
            {
                student.Sp = Mathf.Min(AppParameter.BattleMaxSp, student.Sp + repairValue);
                repairs.Add(repairValue);
            }

            return new SERRepairSpVO(targetStudentIds, repairs);

        case QuestSkillEffectType.Barrier:
            result = new SERBarrierVO(targetStudentIds, effectTurn);
            break;

        // Provocation and Hide exclude each other: setting one on a student removes the other, and
        // that student's id is reported as cleansed. Both read targetStudentId.Value, so they need
        // a student id.
        case QuestSkillEffectType.Provocation:
            var provocationIsHide = battle.Formation.FirstOrDefault(s => s != null && s.Id == targetStudentId.Value);
            long? cleannessTargetStudentId = null;
            if (provocationIsHide.Hide)
            {
                provocationIsHide.Buffs.Remove(BattleBuffType.Hide);
                cleannessTargetStudentId = targetStudentId;
            }
            result = new SERProvocationVO(targetStudentId.Value, cleannessTargetStudentId, effectTurn);
            break;

        case QuestSkillEffectType.Hide:
            var hideIsProvocation = battle.Formation.FirstOrDefault(s => s != null && s.Id == targetStudentId.Value);
            long? cleannessStudentId = null;
            if (hideIsProvocation.Provocation)
            {
                hideIsProvocation.Buffs.Remove(BattleBuffType.Provocation);
                cleannessStudentId = targetStudentId;
            }
            result = new SERHideVO(targetStudentId.Value, cleannessStudentId, effectTurn);
            break;

        case QuestSkillEffectType.OffenseBuff:
            if (skillEffect.Target == QuestSkillEffectTarget.Student)
            {
                result = new SERStudentOffenseBuffVO(targetStudentIds, skillEffect.EffectValue, effectTurn);
            }
            else
            {
                result = new SEREnemyOffenseBuffVO(targetEnemyIndexes, skillEffect.EffectValue, effectTurn);
            }
            break;

        case QuestSkillEffectType.DefenceBuff:
            if (skillEffect.Target == QuestSkillEffectTarget.Student)
            {
                result = new SERStudentDefenceBuffVO(targetStudentIds, skillEffect.EffectValue, effectTurn);
            }
            else
            {
                result = new SEREnemyDefenceBuffVO(targetEnemyIndexes, skillEffect.EffectValue, effectTurn);
            }
            break;

        case QuestSkillEffectType.CriticalRateBuff:
            if (skillEffect.Target == QuestSkillEffectTarget.Student)
            {
                result = new SERStudentCriticalRateBuffVO(targetStudentIds, skillEffect.EffectValue, effectTurn);
            }
            else
            {
                result = new SEREnemyCriticalRateBuffVO(targetEnemyIndexes, skillEffect.EffectValue, effectTurn);
            }
            break;

        case QuestSkillEffectType.CriticalPowerBuff:
            if (skillEffect.Target == QuestSkillEffectTarget.Student)
            {
                result = new SERStudentCriticalPowerBuffVO(targetStudentIds, skillEffect.EffectValue, effectTurn);
            }
            else
            {
                result = new SEREnemyCriticalPowerBuffVO(targetEnemyIndexes, skillEffect.EffectValue, effectTurn);
            }
            break;

        default:
            throw new Exception(string.Format("Can't execute skill effect: {0}", skillEffect.EffectType));
        }

        //BUFF処理
        var buffType = skillEffect.EffectType.ToBattleBuffType();
        // The buff goes to whichever side Target names and replaces any existing buff of the same
        // type; its duration is effectTurn.
        if (skillEffect.Target == QuestSkillEffectTarget.Student)
        {
            targetStudents.ForEach(s => s.Buffs[buffType] = new BattleBuffVO(skillEffect, effectTurn));
        }
        else
        {
            targetBattleEnemies.ForEach(e => e.Buffs[buffType] = new BattleBuffVO(skillEffect, effectTurn));
        }

        return result;
    }

    /// <summary>
    /// Scales damage by a random percentage between the two parameters and truncates: 200 with a
    /// roll of 95 gives 190.
    /// </summary>
    private static int Fluctuate(float damage)
    {
        return (int)(damage * UnityEngine.Random.Range(AppParameter.BattleFluctuateDamageMin,
            AppParameter.BattleFluctuateDamageMax) / 100f);
    }

    /// <summary>
    /// Each living enemy tries its up to four acts in order. An act fires only if its requirement
    /// holds and a 0 to 99 roll falls below its rate; the first act that fires is the only one that
    /// enemy performs. Acts 2 to 4 are skipped when their rate is null, so an enemy can do nothing
    /// this turn. Processing stops once all students are down.
    /// </summary>
    private static List<BattleCommandResultVO> ExecuteEnemyAttack(BattleVO battle, List<int> linkedYokaiIndexes)
    {
        var results = new List<BattleCommandResultVO>(2);
        var enemies = battle.CurrentWave.Enemies.Where(e => e != null && !e.IsDead);
        foreach (var enemy in enemies)
        {
            var enemyMaster = EnemyMaster.Get(enemy.EnemyMId);

            // The requirement is checked before the roll, so a failed requirement uses no random
            // number. Act1Rate 40 fires on rolls 0 to 39.
            if (CheckEnemyActRequirement(battle, enemyMaster.Act1RequirementType, enemyMaster.Act1RequirementTypeVariable)
                && UnityEngine.Random.Range(0, 100) < enemyMaster.Act1Rate)
            {
                results.AddRange(
                    ExecuteEnemyAct(
                        battle,
                        enemy,
                        EnemyActMaster.Get(enemyMaster.Act1MId),
                        linkedYokaiIndexes
                    )
                );
            }
            else if (CheckEnemyActRequirement(battle, enemyMaster.Act2RequirementType, enemyMaster.Act2RequirementTypeVariable)
                && enemyMaster.Act2Rate.HasValue && UnityEngine.Random.Range(0, 100) < enemyMaster.Act2Rate.Value)
            {
                results.AddRange(
                    ExecuteEnemyAct(
                        battle,
                        enemy,
                        EnemyActMaster.Get(enemyMaster.Act2MId.Value),
                        linkedYokaiIndexes
                    )
                );
            }
            else if (CheckEnemyActRequirement(battle, enemyMaster.Act3RequirementType, enemyMaster.Act3RequirementTypeVariable)
                && enemyMaster.Act3Rate.HasValue && UnityEngine.Random.Range(0, 100) < enemyMaster.Act3Rate.Value)
            {
                results.AddRange(
                    ExecuteEnemyAct(
                        battle,
                        enemy,
                        EnemyActMaster.Get(enemyMaster.Act3MId.Value),
                        linkedYokaiIndexes
                    )
                );
            }
            else if (CheckEnemyActRequirement(battle, enemyMaster.Act4RequirementType, enemyMaster.Act4RequirementTypeVariable)
                && enemyMaster.Act4Rate.HasValue && UnityEngine.Random.Range(0, 100) < enemyMaster.Act4Rate.Value)
            {
                results.AddRange(
                    ExecuteEnemyAct(
                        battle,
                        enemy,
                        EnemyActMaster.Get(enemyMaster.Act4MId.Value),
                        linkedYokaiIndexes
                    )
                );
            }

            // The annihilation check runs after each enemy, so later enemies do not act on a wiped
            // formation.
            if (battle.IsAnnihilated)
            {
                results.Add(new BCRAnnihilatedVO());
                return results;
            }
        }

        return results;
    }

    /// <summary>
    /// HpIsDecreasing reads the variable as a percentage and clamps it to 0 to 100. It holds when
    /// any living enemy in the wave, not only the acting one, is at or below that HP rate: "50"
    /// matches an ally at 40 percent. An empty or unparsable variable fails the requirement, while
    /// None and any other type always pass.
    /// </summary>
    private static bool CheckEnemyActRequirement(BattleVO battle, EnemyActRequirementType requirementType, string variable)
    {
        int hpRate;

        switch (requirementType)
        {
        case EnemyActRequirementType.HpIsDecreasing:
            if (!string.IsNullOrEmpty(variable))
            {
                variable = variable.Trim();
            }
            if (int.TryParse(variable, out hpRate))
            {
                hpRate = Mathf.Clamp(hpRate, 0, 100);
                // ownHpPercent<=hpRate なe nemyが1人でも存在すれば条件を満たしている
                return battle.CurrentWave.Enemies.Any(e => e != null && !e.IsDead && e.HpRate <= hpRate);
            }
            return false;

        case EnemyActRequirementType.None:
            return true;

        default:
            return true;
        }
    }

    private static List<BattleCommandResultVO> ExecuteEnemyAct(BattleVO battle, BattleEnemyVO enemy, EnemyActMaster actMaster,
                                                                    List<int> linkedYokaiIndexes)
    {
        // A category not handled below yields an empty list, so the enemy's act produces no
        // result.
        var results = new List<BattleCommandResultVO>();

        switch (actMaster.Category)
        {
        case EnemyActCategory.Attack:
            results = ExecuteEnemyActAttack(battle, enemy, actMaster, linkedYokaiIndexes);
            break;
        case EnemyActCategory.Repair:
            results = ExecuteEnemyActRepair(battle, enemy, actMaster);
            break;
        case EnemyActCategory.OffenseBuff:
            results = ExecuteEnemyActOffenseBuff(battle, enemy, actMaster);
            break;
        case EnemyActCategory.DefenceBuff:
            results = ExecuteEnemyActDefenceBuff(battle, enemy, actMaster);
            break;
        }

        return results;
    }

    /// <exception cref="Exception">linkedYokaiIndexes が student.Formation の数を超えたとき</exception>
    private static List<BattleCommandResultVO> ExecuteEnemyActAttack(BattleVO battle, BattleEnemyVO enemy, EnemyActMaster actMaster,
                                                                          List<int> linkedYokaiIndexes)
    {
        // Targets are indexes into Formation. One critical roll is shared by every target of this
        // act. All damage is computed and reported first, and applied in a second pass, so
        // substitutions in that pass do not change who was hit.
        var results = new List<BattleCommandResultVO>(2);
        var targetIndexes = ChoiseTarget(actMaster.Scope, battle.Formation.Select(s => (IBattleUnit)s));
        var studentIds = new List<long>();
        var damages = new List<int>();
        int critical = CalcCritical(enemy);
        var ejectedYokais = battle.CurrentEjectedYokaiCards;

        // Snapshot of living students before damage; a student's position in it picks the hand
        // card linked to them, whose defence adds to the student's.
        var aliveStudents = battle.Formation.Where(u => u != null && !u.IsDead).ToList();

        foreach (var targetIndex in targetIndexes)
        {
            var student = battle.Formation[targetIndex];
            var ejectedYokai = ejectedYokais[linkedYokaiIndexes[aliveStudents.IndexOf(student)]];

            // A Barrier student takes 0 but is still listed among the targets.
            int damage = student.Barrier ? 0 : CalcDamage(enemy, student, ejectedYokai, critical);
            studentIds.Add(student.Id);
            damages.Add(damage);
        }

        results.Add(new BCREnemyAttackVO(enemy.Index, studentIds, damages, critical != 100, actMaster.EffectAssetPath));

        var deadStudentIds = new List<long>();
        // 交代後に倒された生徒のid、いない場合は null
        var subAfterStudentIds = new List<long>();

        for (int index = 0; index < targetIndexes.Count; ++index)
        {
            var student = battle.Formation[targetIndexes[index]];
            student.Hp -= damages[index];

            if (student.IsDead)
            {
                deadStudentIds.Add(student.Id);

                long? subAfterStudentId = null;

                // The replacement is the first student in Students order who is not in Formation
                // and is alive. A student swapped in earlier in this act is already in Formation
                // and is skipped.
                for (int i = 0; i < battle.Students.Count; ++i)
                {
                    if (battle.Students[i] == null)
                    {
                        continue;
                    }

                    if (battle.Formation.Any(s => s != null && s.Id == battle.Students[i].Id))
                    {
                        continue;
                    }

                    if (battle.Students[i].IsDead)
                    {
                        continue;
                    }

                    // The substitute takes the dead student's slot in place. With no substitute
                    // the dead student stays in the slot and no id is added.
                    battle.Formation[targetIndexes[index]] = battle.Students[i];
                    subAfterStudentId = battle.Students[i].Id;
                    break;
                }

                if (subAfterStudentId.HasValue)
                {
                    subAfterStudentIds.Add(subAfterStudentId.Value);
                }
            }
        }

        if (0 < deadStudentIds.Count)
        {
            results.Add(new BCRStudentDeadVO(deadStudentIds, subAfterStudentIds));
        }

        return results;
    }

    /// <summary>
    /// All scope heals every living enemy, the actor included. Single picks a random living enemy
    /// below max HP, and returns an empty list with no result when none is hurt. Heal size is the
    /// actor's Offense times EffectValue percent, fed through the damage formula: Offense 100 at 50
    /// gives a base of 50, then random variation, at least 1.
    /// </summary>
    private static List<BattleCommandResultVO> ExecuteEnemyActRepair(BattleVO battle, BattleEnemyVO enemy, EnemyActMaster actMaster)
    {
        var results = new List<BattleCommandResultVO>();
        var targetEnemyIndexes = new List<int>();

        switch (actMaster.Scope)
        {
        case EnemyActScope.All:
            targetEnemyIndexes.AddRange(
                battle.CurrentWave.Enemies.Where(e => e != null && !e.IsDead).Select(e => e.Index)
            );
            break;

        case EnemyActScope.Single:
            var repairTarget = battle.CurrentWave.Enemies.Where(e => e != null && !e.IsDead && e.Hp != e.MaxHp).Shuffle().FirstOrDefault();
            if (repairTarget == null) return results;
            targetEnemyIndexes.Add(repairTarget.Index);
            break;
        }

        var repairs = new List<int>();

        foreach (var targetEnemyIndex in targetEnemyIndexes)
        {
            var targetEnemy = battle.CurrentWave.Enemies[targetEnemyIndex];
            int repair = CalcDamage((int)(enemy.Offense * actMaster.EffectValue / 100f));

            targetEnemy.Hp += repair;
            repairs.Add(repair);
        }

        results.Add(new BCREnemyRepairVO(enemy.Index, targetEnemyIndexes, repairs, actMaster.EffectAssetPath));
        return results;
    }

    /// <summary>
    /// EffectValue of 100 or more buffs enemies picked from the wave; below 100 it debuffs students
    /// picked from Formation. Both use ChoiseTarget, and both store the buff under the Offense key,
    /// replacing any earlier one.
    /// </summary>
    private static List<BattleCommandResultVO> ExecuteEnemyActOffenseBuff(BattleVO battle, BattleEnemyVO enemy, EnemyActMaster actMaster)
    {
        var results = new List<BattleCommandResultVO>();

        if (CalcIsBuff(actMaster.EffectValue))
        {
            var targetIndexes = ChoiseTarget(actMaster.Scope, battle.CurrentWave.Enemies.Select(e => (IBattleUnit)e));

            foreach (var targetIndex in targetIndexes)
            {
                var targetEnemy = battle.CurrentWave.Enemies[targetIndex];
                targetEnemy.Buffs[BattleBuffType.Offense] = new BattleBuffVO(actMaster);
            }

            results.Add(new BCREnemyOffenseBuff(enemy.Index, targetIndexes, actMaster.EffectValue, actMaster.EffectAssetPath, actMaster.EffectTurn));
        }
        else
        {
            var studentIds = new List<long>();
            var targetIndexes = ChoiseTarget(actMaster.Scope, battle.Formation.Select(e => (IBattleUnit)e));

            foreach (var targetIndex in targetIndexes)
            {
                var targetStudent = battle.Formation[targetIndex];
                studentIds.Add(targetStudent.Id);
                targetStudent.Buffs[BattleBuffType.Offense] = new BattleBuffVO(actMaster);
            }

            results.Add(new BCREnemyOffenseDebuff(enemy.Index, studentIds, actMaster.EffectValue, actMaster.EffectAssetPath, actMaster.EffectTurn));
        }

        return results;
    }

    /// <summary>
    /// Same split as the offense version, storing under the Defence key: 100 or more buffs enemies,
    /// less debuffs students.
    /// </summary>
    private static List<BattleCommandResultVO> ExecuteEnemyActDefenceBuff(BattleVO battle, BattleEnemyVO enemy, EnemyActMaster actMaster)
    {
        var results = new List<BattleCommandResultVO>();

        if (CalcIsBuff(actMaster.EffectValue))
        {
            var targetIndexes = ChoiseTarget(actMaster.Scope, battle.CurrentWave.Enemies.Select(e => (IBattleUnit)e));

            foreach (var targetIndex in targetIndexes)
            {
                var targetEnemy = battle.CurrentWave.Enemies[targetIndex];
                targetEnemy.Buffs[BattleBuffType.Defence] = new BattleBuffVO(actMaster);
            }

            results.Add(new BCREnemyDefenceBuff(enemy.Index, targetIndexes, actMaster.EffectValue, actMaster.EffectAssetPath, actMaster.EffectTurn));
        }
        else
        {
            var studentIds = new List<long>();
            var targetIndexes = ChoiseTarget(actMaster.Scope, battle.Formation.Select(e => (IBattleUnit)e));

            foreach (var targetIndex in targetIndexes)
            {
                var targetStudent = battle.Formation[targetIndex];
                studentIds.Add(targetStudent.Id);
                targetStudent.Buffs[BattleBuffType.Defence] = new BattleBuffVO(actMaster);
            }

            results.Add(new BCREnemyDefenceDebuff(enemy.Index, studentIds, actMaster.EffectValue, actMaster.EffectAssetPath, actMaster.EffectTurn));
        }

        return results;
    }

    /// <param name="scope">対象数</param>
    /// <param name="battleUnitEnum">対象候補</param>
    private static List<int> ChoiseTarget(EnemyActScope scope, IEnumerable<IBattleUnit> battleUnitEnum)
    {
        // All scope returns every living unit's index. Single scope draws one unit by weight. The
        // candidates are the living units; if any is provoked, only provoked units remain.
        // Otherwise hidden units are dropped, but only when at least one unit is hidden and at
        // least one is not. Returned indexes refer to the original unit list, nulls included.
        var battleUnits = new List<IBattleUnit>(battleUnitEnum);
        var targetIndexes = new List<int>();

        if (scope == EnemyActScope.All)
        {
            for (int i = 0; i < battleUnits.Count; ++i)
            {
                if (battleUnits[i] != null && !battleUnits[i].IsDead)
                {
                    targetIndexes.Add(i);
                }
            }
        }
        else
        {
            // 挑発・隠密をここで処理すると便利
            var targetingRate = new int[]
                {
                    AppParameter.EnemyTargetingRate1,
                    AppParameter.EnemyTargetingRate2,
                    AppParameter.EnemyTargetingRate3
                };

            // 電子部室で待機してる妖怪は除く
            IBattleUnit[] existUnits = battleUnits.Where(u => u != null && !u.IsDead).ToArray();
            // Provocation is checked by buff key presence in the unit's Buffs dictionary, the same
            // dictionary ExecuteSkillEffect writes.
            IBattleUnit[] provocationUnits = existUnits.Where(u => u.Buffs.ContainsKey(BattleBuffType.Provocation)).ToArray();

            // 抽選対象が挑発状態の妖怪のみなら挑発状態の妖怪を抽選対象にする
            if (0 < provocationUnits.Length)
            {
                // Provoked units replace the candidates entirely, so hidden units that are also
                // provoked stay targetable.
                existUnits = provocationUnits;
            }
            else
            {
                // 隠密状態の妖怪がいないなら単体攻撃の対象に入れない
                IBattleUnit[] notHideUnits = existUnits.Where(u => !u.Buffs.ContainsKey(BattleBuffType.Hide)).ToArray();
                // 全体のHPエリアに挑発状態の妖怪がいないなら隠密状態の妖怪を単体攻撃の対象に入れない
                if (0 < notHideUnits.Length && existUnits.Length > notHideUnits.Length)
                {
                    // If every candidate is hidden, the candidates stay unchanged and hiding gives
                    // no protection.
                    existUnits = notHideUnits;
                }
            }

            int existCount = existUnits.Length;

            // Weights of slots past the candidate count are divided by the candidate count and
            // added to each remaining slot. With weights 50, 30, 20 and two candidates, slot 2
            // gives 20/2 = 10, so the slots become 60 and 40 with a total of 100.
            int notExistCount = 0;
            int targetingRateAll = 0;
            for (int i = AppParameter.MainStudentNum -1; 0 <= i; --i)
            {
                if (i >= existCount)
                {
                    notExistCount += targetingRate[i] / existCount;
                }
                else
                {
                    targetingRate[i] += notExistCount;
                    targetingRateAll += targetingRate[i];
                }
            }

            // The roll is 0 up to but not including the total, so with 60 and 40 a roll below 60
            // picks the first candidate.
            int targetingValue = UnityEngine.Random.Range(0, targetingRateAll);

            for (int i = 0; i < targetingRate.Length; ++i)
            {
                if (targetingRate[i] > targetingValue)
                {
                    // i is a position among the filtered candidates, mapped back to an index in
                    // the full unit list.
                    targetIndexes.Add(battleUnits.IndexOf(existUnits[i]));
                    break;
                }
                else
                {
                    targetingValue -= targetingRate[i];
                }
            }
        }

        return targetIndexes;
    }

    /// <summary>
    /// Float math truncated at the end: 200 times 150 percent over weight 2 gives 150.
    /// </summary>
    private static int CalcOffense(int cardOffense, QuestSkillEffectVO skillEffect)
    {
        return (int) (cardOffense * skillEffect.EffectValue / 100f / AppParameter.BattleStudentOffenseWeight);
    }

    /// <summary>
    /// Pairs student i with hand card i by position and halves the integer sum: 120 + 90 + 75 = 285
    /// gives 142.
    /// </summary>
    private static int CalcOffense(List<BattleStudentVO> students, List<BattleEjectedYokaiVO> yokais)
    {
        int total = 0;

        for (int i = 0; i < students.Count; ++i)
        {
            total += CalcOffense(students[i], yokais[i]);
        }

        return total / 2;
    }

    /// <summary>
    /// Power cards are scaled by BattleAttackTypeRate percent; other types use 100 percent.
    /// </summary>
    private static int CalcOffense(BattleStudentVO student, BattleEjectedYokaiVO yokai)
    {
        int attackTypeRate = (yokai.AttackType == BattleYokaiAttackType.Power) ? AppParameter.BattleAttackTypeRate : 100;
        return CalcStatus(student.Offense, yokai.CardVO.Offense, student.Intimacy,
                          AppParameter.BattleStudentOffenseWeight, attackTypeRate / 100f);
    }

    /// <summary>
    /// Defence uses no attack type rate, only the defence weight.
    /// </summary>
    private static int CalcDefence(BattleStudentVO student, BattleEjectedYokaiVO yokai)
    {
        return CalcStatus(student.Defence, yokai.CardVO.Defence, student.Intimacy,
                          AppParameter.BattleStudentDefenceWeight);
    }

    /// <summary>
    /// The yokai stat grows with the student's base Intimacy (not AdditionalIntimacy), and the
    /// total is divided by the weight. Student 100, yokai 200, intimacy 50, effect rate 100 and
    /// weight 2 give (100 + 300) / 2 = 200.
    /// </summary>
    private static int CalcStatus(int studentStatus, int yokaiStatus, int studentIntimacy,
                                    int weight, float attackTypeRate = 1f)
    {
        return (int) ((studentStatus + yokaiStatus * (1f + (float) studentIntimacy
            / AppParameter.BattleIntimacyEffectRate)) * attackTypeRate / weight);
    }

    private static int CalcDamage(BattleStudentVO student, BattleEjectedYokaiVO yokai, BattleEnemyVO enemy, int critical)
    {
        return CalcDamage(CalcOffense(student, yokai), enemy.Defence, critical);
    }

    private static int CalcDamage(BattleEnemyVO enemy, BattleStudentVO student, BattleEjectedYokaiVO yokai, int critical)
    {
        return CalcDamage(enemy.Offense, CalcDefence(student, yokai), critical);
    }

    private static int CalcDamage(int offense, int defence = 0, int criticalRate = 100)
    {
        // The damage base is the larger of offense times BattleMinDamageRate and (offense minus
        // defence) times the critical percent, divided by 100. It is then varied by Fluctuate and
        // floored at 1. With offense 200 and a rate of 10: defence 150 gives 50 before variation,
        // and defence 250 gives the floor of 20.
        return Mathf.Max(1, Fluctuate(Mathf.Max(offense * AppParameter.BattleMinDamageRate, (offense - defence) * criticalRate) / 100f));
    }

    private static int CalcCritical(IBattleUnit unit)
    {
        return CalcCritical(unit.CriticalRate, unit.CriticalPower);
    }

    /// <summary>
    /// The roll is 0 to 99 and a critical needs the roll at or below the rate: rate 10 succeeds on
    /// 0 to 10, and even rate 0 succeeds on a roll of 0. The returned power is the percent
    /// multiplier; otherwise it returns 100.
    /// </summary>
    private static int CalcCritical(int rate, int power)
    {
        if (UnityEngine.Random.Range(0, 100) <= rate)
        {
            return power;
        }
        else
        {
            return 100;
        }
    }


    private static int CalcAddCrossPoint(List<int> linkedYokaiIndexes)
    {
        // With zero or one linked card there are no pairs to compare, so the result is 0.
        if (linkedYokaiIndexes.Count <= 1)
        {
            return 0;
        }

        int count = 0;

        // Counts pairs where a later pick has a lower hand index than an earlier one. For [2, 0,
        // 1] the pair (2, 0) counts, (2, 1) counts and (0, 1) does not, which gives 2.
        for (int i = 1; i < linkedYokaiIndexes.Count; ++i)
        {
            for (int j = i - 1; 0 <= j; --j)
            {
                if (linkedYokaiIndexes[i] < linkedYokaiIndexes[j])
                {
                    ++count;
                }
            }
        }

        return count;
    }

    private static void TurnEnd(BattleVO battle, List<BattleCommandResultVO> results,
            Action<BattleVO, List<BattleCommandResultVO>> callback, bool isNeedHasIntimacyCard)
    {
        // A cleared wave is reported, then the index advances but stops at the last wave. With
        // three waves, clearing index 2 leaves it at 2, so IsBattleEnd decides the end on its own.
        if (battle.IsCurrentWaveEnemyDead)
        {
            results.Add(new BCRWaveEndVO(battle.CurrentWaveIndex));
            battle.CurrentWaveIndex = Mathf.Min(battle.CurrentWaveIndex + 1,
                battle.Waves.Count - 1);
        }

        // At battle end no buffs tick and no new hand is drawn. The results are logged and the
        // turn counted before the save, and the callback waits for the server response.
        if (battle.IsBattleEnd)
        {
            results.Add(new BCRBattleEndVO());

            battle.CurrentCommandResultLogs.Add(results);
            battle.CurrentTurn++;

            ProductServerConnection.ApiCall(
                new BattleSaveRequest(battle.ToSerializableObject()),
                (BattleSaveResponse res) =>
                {
                    // Applies the clear results to DataStore and fills battle.Result before the
                    // caller sees the battle.
                    BattleEndAfterServerResponse(battle, res);

                    // 戦闘後はプレゼントボックスにアイテムが振り込まれている可能性があるので、次回プレゼントボックスを開くときはサーバから取得し直すようにする
                    DataStore.Instance.PresentBoxData.ResetLastUpdateAt();

                    callback.SafeInvoke(battle, results);
                });
        }
        else
        {
            // Only living enemies of the current wave and living formation students have their
            // buffs ticked; each expired buff becomes a result entry.
            foreach (var enemy in battle.CurrentWave.Enemies.Where(e => e != null && !e.IsDead))
            {
                foreach (var buff in DecreaseBuffTurn(enemy.Buffs))
                {
                    results.Add(new BCREnemyBuffEnd(enemy.Index, buff));
                }
            }

            foreach (var student in battle.Formation.Where(s => s != null && !s.IsDead))
            {
                foreach (var buff in DecreaseBuffTurn(student.Buffs))
                {
                    results.Add(new BCRStudentBuffEnd(student.Id, buff));
                }
            }

            // The next hand is drawn before the results are logged; a cross point use gives one
            // card of it extra intimacy.
            EjectYokai(battle, isNeedHasIntimacyCard);
            battle.CurrentCommandResultLogs.Add(results);
            battle.CurrentTurn++;

            // Skill usage is reset for every student, including those outside the formation, so
            // each skill is usable again next turn.
            battle.Students.Where(s => s != null).ForEach(s => s.UsedSkillMIdInThisTurn.Clear());

            callback.SafeInvoke(battle, results);
        }
    }

    /// <returns>この Turn で切れた buff 一覧</returns>
    private static List<BattleBuffType> DecreaseBuffTurn(Dictionary<BattleBuffType, BattleBuffVO> buffs)
    {
        // foreach内でkeyの参照が始まるとindexOutOfRangeになるので、forでkeyを全部取得する。
        var buffKeys = new List<BattleBuffType>(buffs.Keys);
        // Every buff loses one turn, and those reaching 0 or below are removed and returned. A
        // buff with RemainingTurn 1 ends during this call.
        var cureBuffs = new List<BattleBuffType>();

        for (int i = 0; i < buffKeys.Count; ++i)
        {
            var buff = buffs[buffKeys[i]];
            buff.RemainingTurn--;

            if (buff.RemainingTurn <= 0)
            {
                cureBuffs.Add(buffKeys[i]);
                buffs.Remove(buffKeys[i]);
            }
        }

        return cureBuffs;
    }

    /// <returns>(行動済みの生徒id一覧, 回復量一覧)</returns>
    private static Tuple<List<long>, List<int>> RepairSpAllMainStudent(BattleVO battle, int repairValue)
    {
        // Adds repairValue to each living formation student with no cap. It returns ids in A and
        // amounts in B, in formation order, which the pre-attack results report.
        var studentIds = new List<long>();
        var repairs = new List<int>();

        foreach (var student in battle.Formation.Where(s => s != null && !s.IsDead))
        {
            student.Sp += repairValue;

            studentIds.Add(student.Id);
            repairs.Add(repairValue);
        }

        return Tuple<List<long>, List<int>>.Get(studentIds, repairs);
    }

    private static void BattleEndAfterServerResponse(BattleVO battle, BattleSaveResponse res)
    {
        // These reads come before the DataStore updates below; every before-and-after comparison
        // in this method relies on that order.
        UserStatus beforeUserStatus = DataStore.Instance.UserData.Status;
        DeckVO beforeDeckVO = DeckDM.GetDeck(battle.DeckIndex);
        List<MyStudentCardVO> beforeStudentCards = beforeDeckVO.Students;
        List<MyYokaiCardVO> beforeYokaiCards = beforeDeckVO.Yokais;
        StoryMainEpisodeVO latestStory = StoryDM.GetLatestMainEpisode();
        // For each distinct character in the deck this keeps the latest character episode only
        // when it is still locked; only those characters are checked for unlocks.
        var latestLockCharaStories = beforeStudentCards.Where(s => s != null)
                                                        .Distinct(s => s.CharacterMId)
                                                        .Select(StoryDM.GetLatestCharacterEpisode)
                                                        .Where(s => s != null && s.IsLock)
                                                        .ToArray();
        var beforeStudentAlbums = beforeStudentCards
                                        .Where(s => s != null)
                                        .Distinct(s => s.CharacterMId)
                                        .Where(charaMId => latestLockCharaStories.Any(s => s.CharacterMId == charaMId))
                                        .Select(StudentAlbumVO.Create)
                                        .ToList();

        int beforeItemCollectAmount = 0;
        ItemCollectEventVO beforeItemCollectEvent = null;
        // The event's collected amount is read before the updates so that rewards crossed by this
        // battle can be found afterwards.
        if (battle.CurrentQuest.Category == QuestCategory.ItemCollectEvent)
        {
            beforeItemCollectEvent = new ItemCollectEventVO(QuestEventItemCollectMaster.Get(battle.CurrentQuest.EventId));
            beforeItemCollectAmount = beforeItemCollectEvent.CurrentCollectItemAmount;
        }

        // Server clear results are applied to DataStore before the after state is read.
        DataStore.Instance.ItemData.Update(res.ClearResult.UpdatedItems);
        DataStore.Instance.CharacterData.Update(res.ClearResult.UpdatedStudents);
        DataStore.Instance.CharacterData.Update(res.ClearResult.UpdatedStudentAlbums);
        DataStore.Instance.CharacterData.Update(res.ClearResult.UpdatedYokais);
        DataStore.Instance.CharacterData.Update(res.ClearResult.UpdatedYokaiAlbums);
        DataStore.Instance.UserData.Update(res.ClearResult.UpdatedUserStatus);
        DataStore.Instance.QuestData.Update(res.ClearResult.UpdatedQuests);
        DataStore.Instance.MissionData.Update(res.ClearResult.UpdatedMissionStatistics);

        UserStatus userStatus = DataStore.Instance.UserData.Status;
        DeckVO deckVO = DeckDM.GetDeck(battle.DeckIndex);
        List<MyStudentCardVO> studentCards = deckVO.Students;
        List<MyYokaiCardVO> yokaiCards = deckVO.Yokais;

        bool isStoryUnlocked = false;

        // Only the latest main episode is checked, and only when it is locked. It counts as
        // unlocked if it is among the episodes whose required level is above the old level and at
        // or below the new one: going from 10 to 12 matches 11 and 12.
        if (latestStory != null && latestStory.IsLock)
        {
            string requireUserLevelWhere = string.Format("WHERE {0} < require_user_lv AND require_user_lv <= {1}", beforeUserStatus.Level, userStatus.Level);
            isStoryUnlocked = StoryMainEpisodeMaster.GetList(requireUserLevelWhere)
                                                    .Any(s => latestStory.EqualMaster(s));
        }

        var unlockedCharaStories = new List<StoryCharacterEpisodeVO>();

        if (latestLockCharaStories != null && 0 < latestLockCharaStories.Length)
        {
            // Rebuilt from the updated data in the same order as beforeStudentAlbums, so index i
            // pairs the same character.
            var nowStudentAlbums = beforeStudentAlbums.Select(a => StudentAlbumVO.Create(a.CharacterMId)).ToList();
            string requireIntimacyPoint = "WHERE character_m_id = {0} AND {1} < require_intimacy_point AND require_intimacy_point <= {2} ORDER BY story_index DESC";

            List<StoryCharacterEpisodeMaster> checkUnlockStories = null;
            StoryCharacterEpisodeVO latestLockCharaStory = null;
            for (int i = 0; i < beforeStudentAlbums.Count; ++i)
            {
                latestLockCharaStory = latestLockCharaStories.FirstOrDefault(s => s.CharacterMId == beforeStudentAlbums[i].CharacterMId);
                if (latestLockCharaStory == null)
                {
                    continue;
                }
                // The query range is (old intimacy, new intimacy]; the character's latest locked
                // episode counts as unlocked when it falls in that range.
                var requireIntimacyWhere = string.Format(requireIntimacyPoint, beforeStudentAlbums[i].CharacterMId,
                                                                               beforeStudentAlbums[i].IntimacyPoint,
                                                                               nowStudentAlbums[i].IntimacyPoint);
                checkUnlockStories = StoryCharacterEpisodeMaster.GetList(requireIntimacyWhere);
                StoryCharacterEpisodeMaster isUnlockedStory = checkUnlockStories.FirstOrDefault(latestLockCharaStory.EqualMaster);
                if (isUnlockedStory != null)
                {
                    unlockedCharaStories.Add(latestLockCharaStory);
                }
            }
        }

        BattleItemCollectEventResultVO itemCollectEventResult = null;
        if (battle.CurrentQuest.Category == QuestCategory.ItemCollectEvent)
        {
            // The amount is read again after the DataStore updates. Normal rewards count when
            // their threshold lies above the old amount and at or below the new one.
            var currentAmount = beforeItemCollectEvent.CurrentCollectItemAmount;
            var getRewards = beforeItemCollectEvent.Rewards
                .Where(r => (beforeItemCollectAmount < r.RequireEventItemAmount) && (r.RequireEventItemAmount <= currentAmount))
                .ToList();
            // The last reward is the final threshold, and loop rewards only start past it.
            var finalReward = beforeItemCollectEvent.Rewards[beforeItemCollectEvent.Rewards.Count - 1];

            if (finalReward.RequireEventItemAmount < currentAmount)
            {
                int loopCount = currentAmount - finalReward.RequireEventItemAmount;
                // Loop rewards are earned every LoopRewardRequireItemAmount past the final
                // threshold and cycle through LoopRewards. With a threshold of 100, a step of 20,
                // an old amount of 130 and a new amount of 165, i runs from 1 to 2, which gives
                // two rewards (at 140 and 160).
                for (int i = Mathf.Max(0, (beforeItemCollectAmount - finalReward.RequireEventItemAmount) / beforeItemCollectEvent.LoopRewardRequireItemAmount), e = loopCount / beforeItemCollectEvent.LoopRewardRequireItemAmount; i < e; ++i)
                {
                    getRewards.Add(beforeItemCollectEvent.LoopRewards[i % beforeItemCollectEvent.LoopRewards.Count]);
                }
            }

            itemCollectEventResult = new BattleItemCollectEventResultVO(ItemMaster.Get(beforeItemCollectEvent.CollectItemMId).Name, getRewards);
        }

        // Reports the level change from before to after this battle.
        FoxPluginDM.TrackUserRankReaching(beforeUserStatus.Level, userStatus.Level);
        // The first-clear item is included only when the server marks this as the first clear.
        battle.Result = new BattleResultVO(res.ClearResult.GainedExp, res.ClearResult.GainedCoin, res.ClearResult.GainedAp, res.ClearResult.GuildBonus, isStoryUnlocked, unlockedCharaStories,
                                           res.ClearResult.GainedItems.Select(i => new QuestGainedItemVO(i)).ToList(),
                                           res.ClearResult.IsFirstClear ? battle.CurrentQuest.FirstClearItem : null,
                                           new UserStatusVO(beforeUserStatus), new UserStatusVO(userStatus),
                                           beforeStudentCards, studentCards,
                                           beforeYokaiCards, yokaiCards,
                                           res.ClearResult.ExistSentPresentBox,
                                           itemCollectEventResult);
    }

    #endregion
}
}

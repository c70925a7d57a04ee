/*
 * Holds the whole state of one quest battle: enemy waves built from the enemy set master, the
 * deck's students and formation, the yokai cards and the stacked order in which they are ejected,
 * luck counters and per-turn logs. One constructor starts a fresh battle from a quest and a deck.
 * The other chains to it and then overwrites that fresh state from saved data. Setters for turn,
 * wave, luck count, cross point and result throw on out-of-sequence values. ToSerializableObject
 * and the save constructor mirror each other, and the eject-order methods move cards between the
 * stack and a held-aside list.
 */
using System;
using System.Collections.Generic;
using Product.DM;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM
{
    public class BattleVO
    {
        private int currentTurn;
        private int currentWaveIndex;
        private int normalLuckCount;    // 基礎ドロップ試行回数
        private int additionalLuckCount;    // 追加ドロップ試行回数
        private BattleResultVO result;
        /// <summary>
        /// Captured once when the battle is built, so the background and BGM stay fixed for the
        /// whole battle even if the clock crosses between day and night.
        /// </summary>
        private bool isDayTime;
        private int crossPoint;
        private long id;
        private QuestMaster master;
        private EnemySetMaster enemySetMaster;
        /// <summary>
        /// One precomputed outcome per additional luck attempt: entry n-1 is the outcome of attempt
        /// n. CurrentAdditionalLuckData reads it, and the luck totals count it.
        /// </summary>
        private List<bool> additionalLuckData;
        /// <summary>
        /// Cards held aside from EjectOrder. RefreshEjectOrder and RecoveryEjectedCards fill it,
        /// and ResetEjectOrder turns it into the new order.
        /// </summary>
        private List<Tuple<BattleYokaiAttackType, int>> ejectCards;


        public BattleVO(QuestMaster master, Deck deck, int enemySetPattern, List<bool> additionalLuckData)
        {
            // Zero for a new battle; the save constructor replaces it with the saved id.
            this.id = 0;
            this.master = master;
            this.DeckIndex = deck.Index;
            // The pattern picks one variant of the quest's enemy set; EnemySetPattern and saving
            // read it back from this master.
            this.enemySetMaster = EnemySetMaster.Get(master.EnemySetMId, enemySetPattern);
            this.additionalLuckData = additionalLuckData;

            this.currentTurn = 0;

            var wave1 = BattleWaveVO.Create(new List<BattleEnemyVO>
            {
                BattleEnemyVO.Create(0, enemySetMaster.Wave1Enemy1MId),
                BattleEnemyVO.Create(1, enemySetMaster.Wave1Enemy2MId),
                BattleEnemyVO.Create(2, enemySetMaster.Wave1Enemy3MId),
            });
            this.currentWaveIndex = 0;

            var wave2 = BattleWaveVO.Create(new List<BattleEnemyVO>
            {
                BattleEnemyVO.Create(0, enemySetMaster.Wave2Enemy1MId),
                BattleEnemyVO.Create(1, enemySetMaster.Wave2Enemy2MId),
                BattleEnemyVO.Create(2, enemySetMaster.Wave2Enemy3MId),
            });

            var wave3 = BattleWaveVO.Create(new List<BattleEnemyVO>
            {
                BattleEnemyVO.Create(0, enemySetMaster.Wave3Enemy1MId),
                BattleEnemyVO.Create(1, enemySetMaster.Wave3Enemy2MId),
                BattleEnemyVO.Create(2, enemySetMaster.Wave3Enemy3MId),
            });

            // Wave 1 is added even if Create returned null. Wave 3 is kept only when wave 2
            // exists, so a missing wave 2 ends the battle after wave 1 even if wave 3 has enemies.
            this.Waves = new List<BattleWaveVO> { wave1 };
            if (wave2 != null)
            {
                this.Waves.Add(wave2);
                if (wave3 != null)
                {
                    this.Waves.Add(wave3);
                }
            }

            this.crossPoint = 0;

            this.Students = new List<BattleStudentVO>
            {
                BattleStudentVO.Create(deck.StudentCard1),
                BattleStudentVO.Create(deck.StudentCard2),
                BattleStudentVO.Create(deck.StudentCard3),
                BattleStudentVO.Create(deck.SubStudentCard1),
                BattleStudentVO.Create(deck.SubStudentCard2),
            };

            this.Formation = new List<BattleStudentVO>();
            // The first MainStudentNum entries of Students fill the formation, and slots past the
            // five Students entries get null. For example, a MainStudentNum of 3 places
            // StudentCard1 to StudentCard3 and leaves both sub students out of the formation.
            for (var i = 0; i < AppParameter.MainStudentNum; i++)
            {
                if (this.Students.Count <= i)
                {
                    this.Formation.Add(null);
                }
                else
                {
                    this.Formation.Add(this.Students[i]);
                }
            }

            this.Yokais = new List<MyYokaiCardVO>
            {
                MyYokaiCardVO.Create(deck.YokaiCard1),
                MyYokaiCardVO.Create(deck.YokaiCard2),
                MyYokaiCardVO.Create(deck.YokaiCard3),
                MyYokaiCardVO.Create(deck.YokaiCard4),
                MyYokaiCardVO.Create(deck.YokaiCard5),
            };
            // Must run after Yokais is filled, because it builds three entries, one per attack
            // type, for each index in Yokais.
            this.GenerateEjectOrder();
            this.EjectedYokaiCardLogs = new List<List<BattleEjectedYokaiVO>>();
            // Starts empty; GenerateEjectOrder uses its own local list and does not touch this
            // field.
            this.ejectCards = new List<Tuple<BattleYokaiAttackType, int>>();

            this.CommandLogs = new List<List<BattleCommandVO>>();

            this.CommandResultLogs = new List<List<List<BattleCommandResultVO>>>();

            this.isDayTime = Clock.IsDaytime();
        }

        /// <summary>
        /// Rebuilds a battle from saved data. The chained constructor first builds a fresh battle
        /// from the quest master, the deck currently stored at the saved index, the saved enemy
        /// pattern and the saved luck outcomes. The body then overwrites turn, wave, counters, unit
        /// states, eject order and logs.
        /// </summary>
        public BattleVO(BattleSaveData saveData)
            : this(
                QuestMaster.Get(saveData.QuestMId),
                DeckDM.Decks[saveData.DeckIndex].ToSerializableObject(),
                saveData.EnemySetPattern,
                new List<bool>(saveData.AdditionalLuckData))
        {
            this.id = saveData.Id;
            this.IsBonusTime = saveData.IsBonusTime;

            // バトルの状態を復元
            // ターン数
            this.currentWaveIndex = saveData.WaveIndex;
            // Fields are assigned directly, which skips the step-by-one checks of the public
            // setters.
            this.currentTurn = saveData.Turn;
            this.normalLuckCount = saveData.NormalLuckCount;
            this.additionalLuckCount = saveData.AdditionalLuckCount;
            this.crossPoint = saveData.CrossPoint;

            // 敵の状態
            foreach (var status in saveData.EnemyStatus)
            {
                if (status == null) { continue; }
                // Enemy status indexes the current wave, so currentWaveIndex must already be
                // restored above; only that wave's enemies are saved.
                var enemy = this.CurrentWave.Enemies[status.Index];
                enemy.Hp = status.Hp;
                // Buffs whose remaining turn is zero are dropped rather than restored.
                foreach (var buff in status.Buffs.Where(b => b.RemainingTurn != 0))
                {
                    enemy.Buffs[buff.BattleBuffType]
                        = new BattleBuffVO(buff.BattleBuffType, buff.EffectValue, buff.RemainingTurn);
                }
            }

            // 学生の状態
            for (var i = 0; i < saveData.Formation.Length; i++)
            {
                // Slots are mapped by student Id back onto the Students instances, so Formation
                // and Students share objects and a change made through either shows in both.
                if (saveData.Formation[i] == null)
                {
                    this.Formation[i] = null;
                    continue;
                }

                this.Formation[i] = this.Students.Where(s => s != null && s.Id == saveData.Formation[i].Id).FirstOrDefault();
            }

            // 控えはForEachで紐付け
            foreach (var status in saveData.StudentStatus)
            {
                if (status == null) { continue; }
                // Students are matched by Id, not by position, so the order of the saved array
                // does not matter.
                var student = this.Students.Where(s => s != null && status.Id == s.Id).FirstOrDefault();
                student.Hp = status.Hp;
                student.Sp = status.Sp;
                student.AdditionalIntimacy = status.AdditionalIntimacy;
                foreach (var buff in status.Buffs.Where(b => b.RemainingTurn != 0))
                {
                    student.Buffs[buff.BattleBuffType]
                        = new BattleBuffVO(buff.BattleBuffType, buff.EffectValue, buff.RemainingTurn);
                }
            }

            // 妖怪の状態
            // 射出順
            this.EjectOrder =
                new Stack<Tuple<BattleYokaiAttackType, int>>(
                    saveData.EjectOrder.Select(
                        s => Tuple<BattleYokaiAttackType, int>.Get(
                            s.YokaiAttackType,
                            this.Yokais.FindIndex(y => y.Id == s.YokaiCardId))));
            // Saved entries carry card ids, which are mapped back to positions in Yokais above. A
            // full order has three entries per yokai. An empty saved order is regenerated from
            // scratch. A partly used order keeps its remaining entries, and the missing ones are
            // collected into ejectCards.
            if (this.EjectOrder.Count < AppParameter.YokaiNumInDeck * 3)
            {
                if (this.EjectOrder.Count == 0)
                {
                    this.GenerateEjectOrder();
                }
                else
                {
                    this.RecoveryEjectedCards();
                }
            }

            // バトルログを復元
            foreach (var turnLog in saveData.History)
            {
                // 射出された妖怪のログを記録
                var cards = new List<BattleEjectedYokaiVO>();
                foreach (var ejectedCard in turnLog.EjectedYokaiCards)
                {
                    // Each logged ejected card is linked to the deck's yokai by Id and gets its
                    // saved intimacy back.
                    var card = new BattleEjectedYokaiVO(
                        this.Yokais.Where(y => y.Id == ejectedCard.YokaiCardId).FirstOrDefault(),
                        ejectedCard.YokaiAttackType);
                    card.UpdateImtimacy(ejectedCard.Intimacy);
                    cards.Add(card);
                }

                this.EjectedYokaiCardLogs.Add(cards);

                // コマンドと結果のログを記録
                var commandSets = new List<BattleCommandVO>();
                var commandResultSets = new List<List<BattleCommandResultVO>>();
                // Each saved command set gives one command and its list of results. Keeping them
                // at the same position lets CreateHistory pair CommandLogs[t][i] with
                // CommandResultLogs[t][i].
                foreach (var commandSet in turnLog.CommandSets)
                {
                    commandSets.Add(BattleCommandVO.Create(commandSet.Command));

                    var results = new List<BattleCommandResultVO>();
                    foreach (var result in commandSet.CommandResults)
                    {
                        results.Add(BattleCommandResultVO.Create(result));
                    }

                    commandResultSets.Add(results);
                }

                this.CommandLogs.Add(commandSets);
                this.CommandResultLogs.Add(commandResultSets);
            }
        }

        /// <summary>
        /// A new QuestVO wraps the master on every read.
        /// </summary>
        public QuestVO CurrentQuest { get { return new QuestVO(this.master); } }

        /// <summary>
        /// Only an increase of exactly one is accepted. For example, from 2 only 3 is allowed;
        /// setting 2 again or jumping to 4 throws. The turn also indexes the per-turn logs.
        /// </summary>
        public int CurrentTurn
        {
            get { return this.currentTurn; }
            set
            {
                if (this.currentTurn + 1 == value)
                {
                    this.currentTurn = value;
                }
                else
                {
                    throw new Exception(string.Format("BattleVO.CurrentTurn: next value error. current:{0}, next:{1}", currentTurn, value));
                }
            }
        }

        /// <summary>
        /// Setting the same index is allowed. Moving on by one requires every enemy of the current
        /// wave to be dead or null. Going back or skipping a wave throws.
        /// </summary>
        public int CurrentWaveIndex
        {
            get { return this.currentWaveIndex; }
            set
            {
                if (this.currentWaveIndex == value || (this.currentWaveIndex + 1 == value && this.IsCurrentWaveEnemyDead))
                {
                    this.currentWaveIndex = value;
                }
                else
                {
                    throw new Exception(string.Format("BattleVO.CurrentWaveIndex: next value error. current:{0}, next:{1}", currentWaveIndex, value));
                }
            }
        }

        /// <summary>
        /// True once the turn has moved past zero or any ejected-card log exists, as it does after
        /// a history is restored.
        /// </summary>
        public bool IsInitialized { get { return this.currentTurn != 0 || this.EjectedYokaiCardLogs.Count != 0; } }

        /// <summary>
        /// The battle ends when the last wave is current and all of its enemies are dead or null.
        /// </summary>
        public bool IsBattleEnd { get { return this.Waves.Count - 1 == CurrentWaveIndex && this.IsCurrentWaveEnemyDead; } }

        public bool IsCurrentWaveEnemyDead { get { return this.CurrentWave.Enemies.All(e => e == null || e.IsDead); } }

        /// <summary>
        /// Null slots count as dead, so a deck with empty slots is annihilated once the remaining
        /// students die.
        /// </summary>
        public bool IsAnnihilated { get { return this.Students.All(s => s == null || s.IsDead); } }

        public BattleWaveVO CurrentWave { get { return Waves[CurrentWaveIndex]; } }

        public List<BattleWaveVO> Waves { get; private set; }

        public List<BattleStudentVO> Students { get; private set; }

        public List<BattleStudentVO> Formation { get; private set; }

        public List<MyYokaiCardVO> Yokais { get; private set; }

        /// <summary>
        /// バトル終了後のドロップを計算する時に入る
        /// </summary>
        public int GainedAdditionalDropItemAmount
        {
            get
            {
                // Counts the true outcomes among the first AdditionalLuckCount attempts. With
                // outcomes [true, false, true] and a count of 2, the result is 1. A count past the
                // end of the list just counts the whole list.
                return additionalLuckData.Take(this.AdditionalLuckCount).Count(l => l);
            }
        }

        /// <summary>
        /// Indexed by CurrentTurn without growing the list, so the ejected-card log for the current
        /// turn must already have been added.
        /// </summary>
        public List<BattleEjectedYokaiVO> CurrentEjectedYokaiCards { get { return EjectedYokaiCardLogs[CurrentTurn]; } }

        public List<List<BattleEjectedYokaiVO>> EjectedYokaiCardLogs { get; private set; }

        public List<List<BattleCommandVO>> CommandLogs { get; private set; }

        public List<BattleCommandVO> CurrentCommandLogs
        {
            get {
                // Appends empty turn lists until the current turn has one, so callers can add
                // commands without creating the turn entry first.
                while (this.CommandLogs.Count <= this.CurrentTurn)
                {
                    this.CommandLogs.Add(new List<BattleCommandVO>());
                }
                return this.CommandLogs[this.CurrentTurn];
            }
        }

        public List<List<List<BattleCommandResultVO>>> CommandResultLogs { get; private set; }

        public List<List<BattleCommandResultVO>> CurrentCommandResultLogs
        {
            get {
                // Grows the result log the same way, one entry per turn up to CurrentTurn.
                while (this.CommandResultLogs.Count <= this.CurrentTurn)
                {
                    this.CommandResultLogs.Add(new List<List<BattleCommandResultVO>>());
                }
                return this.CommandResultLogs[this.CurrentTurn];
            }
        }

        public int EnemySetPattern { get { return this.enemySetMaster.Pattern; } }

        public int NormalLuckCount
        {
            get { return this.normalLuckCount; }
            set
            {
                // Any value not below the current one is accepted, including the same value or a
                // jump of several; only a decrease throws.
                if (this.normalLuckCount <= value)
                {
                    this.normalLuckCount = value;
                }
                else
                {
                    throw new Exception(string.Format(
                        "BattleVO.NormalLuckCount: next value error. current:{0}, next:{1}", this.normalLuckCount, value));
                }
            }
        }

        public int AdditionalLuckCount
        {
            get { return this.additionalLuckCount; }
            set
            {
                // Unlike NormalLuckCount, this must grow by exactly one, since each step moves on
                // to the next precomputed outcome in additionalLuckData.
                if (this.additionalLuckCount + 1 == value)
                {
                    this.additionalLuckCount = value;
                }
                else
                {
                    throw new Exception(string.Format(
                        "BattleVO.AdditionalLuckCount: next value error. current:{0}, next:{1}",
                        this.additionalLuckCount, value));
                }
            }
        }

        public bool CurrentAdditionalLuckData
        {
            get
            {
                // Returns the outcome of the latest attempt, stored at index count minus one. With
                // no attempt yet, or with a count past the list (for example count 4 with three
                // outcomes), it returns false.
                if (this.additionalLuckCount == 0)
                {return false;}
                return this.additionalLuckCount <= this.additionalLuckData.Count
                    ? this.additionalLuckData[this.additionalLuckCount - 1] : false;
            }
        }

        public int CurrentAdditionalLuckCount
        {
            get
            {
                // Gives the same count as GainedAdditionalDropItemAmount, with the attempt count
                // clamped to the list length explicitly.
                return this.additionalLuckData.Take(Mathf.Min(this.additionalLuckCount, this.additionalLuckData.Count)).Count(data => data);
            }
        }

        public BattleResultVO Result
        {
            get { return this.result; }
            set
            {
                // The result can be set once; a second assignment throws even if the value is the
                // same.
                if (this.result != null)
                {
                    throw new Exception("Battle result Already exist.");
                }

                this.result = value;
            }
        }

        public bool IsBonusTime { get; private set; }

        public int DeckIndex { get; private set; }

        public string BackgroundPath
        {
            get
            {
                // Uses the day or night flag captured at construction.
                if (this.isDayTime)
                {
                    return this.master.DaytimeBackgroundAssetPath;
                }
                else
                {
                    return this.master.NightBackgroundAssetPath;
                }
            }
        }

        public string BgmPath
        {
            get
            {
                if (this.isDayTime)
                {
                    return this.master.DaytimeBgmAssetPath;
                }
                else
                {
                    return this.master.NightBgmAssetPath;
                }
            }
        }

        /// <summary>
        /// The top of the stack is the next card to eject. Each entry pairs an attack type (A) with
        /// an index into Yokais (B).
        /// </summary>
        public Stack<Tuple<BattleYokaiAttackType, int>> EjectOrder { get; private set; }

        public int CrossPoint
        {
            get {
                return this.crossPoint;
            }
            set
            {
                // Accepts 0 up to CrossPointLimit minus one; the limit itself throws.
                if (value < 0 || AppParameter.CrossPointLimit <= value)
                {
                    throw new Exception(string.Format("BattleVO.TrustPoint: value error. try set to {0}", value));
                }
                this.crossPoint = value;
            }
        }

        /// <summary>
        /// Saves only the current wave's enemies, all deck students, the formation slots as student
        /// data, the remaining eject order and the full command history.
        /// </summary>
        public BattleSaveData ToSerializableObject()
        {
            // UI上の親愛度表示用に、手札に加えたばかりの妖怪の情報も保存
            var intimacyValue = 0;
            // -1 stands for no card found, paired with a zero value.
            var intimacyCardId = -1L;
            // Once the battle has ended, no intimacy is attached. Otherwise the first card with
            // intimacy in this turn's ejected list is picked.
            if (!this.IsBattleEnd)
            {
                var intimacyCard = this.CurrentEjectedYokaiCards.FirstOrDefault(c => c.HasIntimacy);
                if (intimacyCard != null)
                {
                    intimacyValue = intimacyCard.Intimacy;
                    intimacyCardId = intimacyCard.CardVO.Id;
                }
            }

            // Each EjectOrder entry is saved by card id rather than by index. Only entries for the
            // intimacy card carry the intimacy value; all others save 0.
            return new BattleSaveData(
                this.id,
                this.master.Id,
                this.IsBonusTime,
                this.DeckIndex,
                this.enemySetMaster.Pattern,
                this.additionalLuckData.ToArray(),
                this.currentWaveIndex,
                this.currentTurn,
                this.normalLuckCount,
                this.additionalLuckCount,
                this.crossPoint,
                this.Formation.Select(s => s == null ? null : s.ToSerializableObject()).ToArray(),
                this.Students.Select(s => s == null ? null : s.ToSerializableObject()).ToArray(),
                this.CurrentWave.Enemies.Select(e => e == null ? null : e.ToSerializableObject()).ToArray(),
                this.EjectOrder.Select(e => new EjectedYokaiCardData(
                    this.Yokais[e.B].Id,
                    e.A,
                    this.Yokais[e.B].Id != intimacyCardId ? 0 : intimacyValue)).ToArray(),
                this.CreateHistory().ToArray());
        }

        /// <summary>
        /// デッキバトル開始前に妖怪射出順を生成する。
        /// </summary>
        public void GenerateEjectOrder()
        {
            // A local list, separate from the ejectCards field.
            var ejectCards = new List<Tuple<BattleYokaiAttackType, int>>();

            // 態度別に全員分全射出
            // 順番はBattleYokaiAttackType列挙順（現状 力 → 技 → 運）
            for (var i = 0; i < this.Yokais.Count; i++)
            {
                ejectCards.Add(Tuple<BattleYokaiAttackType, int>.Get(BattleYokaiAttackType.Power, i));
                ejectCards.Add(Tuple<BattleYokaiAttackType, int>.Get(BattleYokaiAttackType.Skill, i));
                ejectCards.Add(Tuple<BattleYokaiAttackType, int>.Get(BattleYokaiAttackType.Luck, i));
            }

            // Builds one entry per yokai and attack type, so the five deck yokai give fifteen
            // entries. The shuffled list is pushed in order, so its last element ends up on top.
            this.EjectOrder = new Stack<Tuple<BattleYokaiAttackType, int>>(ejectCards.Shuffle());
        }

        public void ResetEjectOrder()
        {
            // Replaces the whole order with only the held-aside cards, shuffled, and then empties
            // the held-aside list; anything still on the old stack is dropped.
            this.EjectOrder = new Stack<Tuple<BattleYokaiAttackType, int>>(this.ejectCards.Shuffle());
            this.ejectCards.Clear();
        }

        /// <summary>
        /// 射出する妖怪カードを入れ替える。
        /// </summary>
        public void RefreshEjectOrder(List<int> selectedCard)
        {
            // Works on the latest ejected-card log, so at least one turn's ejected cards must be
            // logged. selectedCard holds positions in that log, not yokai indexes.
            var lastEjectedCards = this.EjectedYokaiCardLogs[this.EjectedYokaiCardLogs.Count - 1];
            for (var i = 0; i < lastEjectedCards.Count; i++)
            {
                var log = lastEjectedCards[i];
                var cardIndex = this.Yokais.FindIndex(y => y.Id == log.CardVO.Id);
                var item = Tuple<BattleYokaiAttackType, int>.Get(
                        log.AttackType,
                        cardIndex);
                // Selected cards are held aside for ResetEjectOrder, and unselected ones go back
                // onto the stack. For example, with three cards and selectedCard [0, 2], cards 0
                // and 2 are held aside and card 1 returns.
                if (selectedCard.Contains(i))
                {
                    this.ejectCards.Add(item);
                }
                else
                {
                    this.EjectOrder.Push(item);
                }
            }

            // Reshuffles so the returned cards do not simply sit on top of the stack.
            this.EjectOrder = new Stack<Tuple<BattleYokaiAttackType, int>>(this.EjectOrder.Shuffle());
        }

        /// <summary>
        /// 射出する妖怪カードが足りない場合に、
        /// 足りないものを退避場所に集め直す。
        /// </summary>
        private void RecoveryEjectedCards()
        {
            // Any cards held aside earlier are discarded before recounting.
            if (this.ejectCards == null)
            {
                this.ejectCards = new List<Tuple<BattleYokaiAttackType, int>>();
            }
            else
            {
                this.ejectCards.Clear();
            }

            // Groups the remaining attack types by yokai index.
            var result = new Dictionary<int, List<BattleYokaiAttackType>>();
            foreach (var item in this.EjectOrder)
            {
                List<BattleYokaiAttackType> attacks;
                if (result.TryGetValue(item.B, out attacks))
                {
                    attacks.Add(item.A);
                }
                else
                {
                    result.Add(item.B, new List<BattleYokaiAttackType> { item.A });
                }
            }

            var attackTypes = Enum.GetValues(typeof(BattleYokaiAttackType));
            foreach (var r in result)
            {
                var atks = r.Value;
                // A yokai that still holds every attack type needs nothing; otherwise each missing
                // type is held aside. For example, a yokai left with Power and Luck gets its Skill
                // entry collected. A yokai with no remaining entry has no key here, so nothing is
                // collected for it.
                if (atks.Count == attackTypes.Length)
                {
                    continue;
                }
                foreach (var type in attackTypes)
                {
                    if (!atks.Contains((BattleYokaiAttackType)type))
                    {
                        this.ejectCards.Add(Tuple<BattleYokaiAttackType, int>.Get((BattleYokaiAttackType)type, r.Key));
                    }
                }
            }
        }

        private List<BattleSaveTurnData> CreateHistory()
        {
            var history = new List<BattleSaveTurnData>();
            // Turns are counted from CommandLogs, so EjectedYokaiCardLogs and CommandResultLogs
            // need at least as many turns, and each turn's result list needs at least as many sets
            // as there are commands.
            for (int t = 0; t < CommandLogs.Count; t++)
            {
                var yokaiCardDatas = EjectedYokaiCardLogs[t].Select(y => y.ToSerializableObject()).ToArray();
                var commandSets = new List<BattleSaveCommandSet>();
                for (int i = 0; i < CommandLogs[t].Count; i++)
                {
                    var command = CommandLogs[t][i].ToSerializableObject();
                    var commandResults = CommandResultLogs[t][i].Select(c => c.ToSerializableObject()).ToArray();
                    commandSets.Add(new BattleSaveCommandSet(command, commandResults));
                }
                history.Add(new BattleSaveTurnData(t, yokaiCardDatas, commandSets.ToArray()));
            }
            return history;
        }
    }
}

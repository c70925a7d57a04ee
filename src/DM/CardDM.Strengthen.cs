/*
 * Previews and performs strengthening by feed cards or items, quest skill strengthening and limit
 * breaking for student and yokai cards. It also keeps the chosen base card id for each slot. Each
 * public dry run collects warning and blocking flags, computes the coin cost and builds a preview
 * card. The matching perform method reruns it, throws unless the action is allowed, and sends a
 * request. Response handlers write missions, the updated card, items and the server coin total
 * into DataStore and remove consumed feeds before calling back, so results built with GetStudent
 * or GetYokai read the updated store. StrengthenDryrunForStatus and LimitBreakDryrunForStatus hold
 * the coin, max and clamping rules shared by both card kinds.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Product.DM.Private;

namespace Product.DM
{
    public static partial class CardDM
    {
        /// <summary>
        /// Any of these flags blocks the action; other flags such as high rarity or becoming max
        /// level are warnings only and still allow Ok.
        /// </summary>
        static readonly StrengthenResultStatusType InvalidStrengthenType = StrengthenResultStatusType.NotEnoughCoin | StrengthenResultStatusType.AlreadyMaxLv | StrengthenResultStatusType.MaxSelectCountOver;

        /// <summary>
        /// Counterpart for limit breaking: only NotEnoughCoin and AlreadyMaxLimitBreak block, while
        /// BecomeMaxLimitBreak and the raised-skill feed flag leave Ok set.
        /// </summary>
        static readonly LimitBreakResultStatusType InvalidLimitBreakType = LimitBreakResultStatusType.NotEnoughCoin | LimitBreakResultStatusType.AlreadyMaxLimitBreak;

        /// <summary>
        /// Keys the two base-card slots kept in studentBases and yokaiBases, so a card chosen for
        /// one slot does not replace the card chosen for the other.
        /// </summary>
        public enum StrengthenBaseType
        {
            Strengthen,
            Evolution
        }

        /// <summary>
        /// Holds only the card id, so GetStudentBase always rebuilds the VO from the current data
        /// store.
        /// </summary>
        static Dictionary<StrengthenBaseType, long> studentBases = new Dictionary<StrengthenBaseType, long>();

        /// <summary>
        /// Same id-only storage for yokai cards, shared by every caller of GetYokaiBase and
        /// SetYokaiBase.
        /// </summary>
        static Dictionary<StrengthenBaseType, long> yokaiBases = new Dictionary<StrengthenBaseType, long>();

        public static MyStudentCardVO GetStudentBase(StrengthenBaseType baseType)
        {
            // A cleared slot stores id 0, which is still a key here, so Create is called with 0
            // rather than null being returned.
            return studentBases.ContainsKey(baseType) ? MyStudentCardVO.Create(studentBases[baseType]) : null;
        }

        public static void SetStudentBase(StrengthenBaseType baseType, MyStudentCardVO cardVO)
        {
            // Passing null stores 0 instead of removing the key, and GetStudentBase then hands
            // that 0 to Create.
            studentBases[baseType] = cardVO == null ? 0 : cardVO.Id;
        }

        public static MyYokaiCardVO GetYokaiBase(StrengthenBaseType baseType)
        {
            // Mirrors GetStudentBase: a missing key gives null, and a slot cleared with null gives
            // Create(0).
            return yokaiBases.ContainsKey(baseType) ? MyYokaiCardVO.Create(yokaiBases[baseType]) : null;
        }

        public static void SetYokaiBase(StrengthenBaseType baseType, MyYokaiCardVO cardVO)
        {
            yokaiBases[baseType] = cardVO == null ? 0 : cardVO.Id;
        }
        #region STUDENT

        public static StrengthenStudentResultVO StrengthenStudentDryrun(MyStudentCardVO baseCard, List<MyStudentCardVO> feeds)
        {
            // The feed checks below add bits 8, 32 and 64, of which only 32 blocks Ok; the coin
            // and level bits are added later by StrengthenDryrunForStatus.
            var status = (StrengthenResultStatusType)0;

            // The literal flag values are 8 high rarity feed, 32 too many feeds and 64 a feed with
            // a raised skill; they must match the enum bits.
            status |= (StrengthenResultStatusType)(feeds.Any(c => { return c.IsHighRareForStrengthen; }) ? 8 : 0);

            // Equal to the maximum is still allowed; e.g. a maximum of 5 with 5 feeds sets
            // nothing, and 6 feeds set the bit.
            status |= (StrengthenResultStatusType)(AppParameter.MaxStrengthenFeedCardCount < feeds.Count ? 32 : 0);

            status |= (StrengthenResultStatusType)(feeds.Any(c =>
            {
                var exceeded = c.QuestSkills.FirstOrDefault(q =>
                {
                    // Null skill slots are skipped; any skill above level 1 on a feed raises the
                    // warning bit.
                    return q != null && 1 < q.Lv;
                }) != null;
                return exceeded;
            }) ? 64 : 0);

            // Gained experience is the sum of each feed's StrengthenExp; the feed count drives the
            // coin cost.
            return StrengthenStudentDryrun(baseCard, feeds.Sum(c => c.StrengthenExp), feeds.Count, status);
        }

        public static void StrengthenStudent(MyStudentCardVO baseCard, List<MyStudentCardVO> feeds, Action<StrengthenStudentResultVO> callback)
        {
            var result = StrengthenStudentDryrun(baseCard, feeds);

            // The same dry run the UI shows is repeated here so an invalid request never reaches
            // the server.
            if ((result.Status & StrengthenResultStatusType.Ok) == 0)
            {
                throw new Exception("Can't strengthen.");
            }
            
            // Ids are taken before the call so the handler removes exactly the cards that were
            // sent.
            var feedIds = feeds.Select(c => c.Id).ToArray();

            ProductServerConnection.ApiCall<StrengthenStudentRequest, StrengthenStudentResponse>
            (
                new StrengthenStudentRequest(baseCard.Id, feedIds),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudent);
                    // Feeds are removed by the ids sent, not by ids returned from the server.
                    feedIds.ForEach(
                        id =>
                        {
                            DataStore.Instance.CharacterData.Students.Remove(id);
                        }
                    );
                    // Coins are replaced with the server total, unlike selling which adds a delta.
                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;

                    // GetStudent reads the store updated just above, so this must stay after
                    // CharacterData.Update. The callback is called directly here, while the
                    // evolution handlers go through SafeInvoke.
                    callback(
                        new StrengthenStudentResultVO(
                            StrengthenResultStatusType.Ok,
                            res.SuccessType,
                            GetStudent(res.UpdatedStudent.Id),
                            res.ConsumedCoin
                        )
                    );
                }
            );
        }

        /// <summary>
        /// Here count is both the number of items and the multiplier for coin cost; exp = item
        /// EffectValue * count.
        /// </summary>
        public static StrengthenStudentResultVO StrengthenStudentDryrun(MyStudentCardVO baseCard, int itemMId, int count)
        {
            // Items add EffectValue per unit, e.g. EffectValue 500 and count 3 give 1500
            // experience before the max-level clamp; item strengthening starts with no warning
            // flags.
            var exp = ItemDM.GetItem(itemMId).EffectValue * count;
            return StrengthenStudentDryrun(baseCard, exp, count, (StrengthenResultStatusType)0);
        }

        public static void StrengthenStudent(MyStudentCardVO baseCard, int itemMId, int count, Action<StrengthenStudentResultVO> callback)
        {
            var result = StrengthenStudentDryrun(baseCard, itemMId, count);

            if ((result.Status & StrengthenResultStatusType.Ok) == 0)
            {
                // The message carries the status as a number so the set bits can be read from it.
                throw new Exception(string.Format("Can't strengthen. {0}", (int)result.Status));
            }
            
            // Unlike feed strengthening, no cards are removed; the changed item stack comes back
            // in UpdatedItem.
            ProductServerConnection.ApiCall<StrengthenStudentByItemRequest, StrengthenStudentByItemResponse>
            (
                new StrengthenStudentByItemRequest(baseCard.Id, itemMId, count),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudent);
                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;
                    DataStore.Instance.ItemData.Update(res.UpdatedItem);

                    callback(
                        new StrengthenStudentResultVO(
                            StrengthenResultStatusType.Ok,
                            res.SuccessType,
                            GetStudent(res.UpdatedStudent.Id),
                            res.ConsumedCoin
                        )
                    );
                }
            );
        }

        /// <summary>
        /// Reports coin cost for all feeds even when experience is capped at max level.
        /// </summary>
        private static StrengthenStudentResultVO StrengthenStudentDryrun(
            MyStudentCardVO baseCard, 
            int gainExp, 
            int feedsCount,
            StrengthenResultStatusType status)
        {
            // Cost is per feed or per item: StrengthenCoinAmount * feedsCount, e.g. 50 * 4 = 200.
            var consumeCoin = baseCard.StrengthenCoinAmount * feedsCount;
            // remainExp is a copy that the helper may lower to the experience left before max
            // level. e.g. total 500 and gain 300 with max 1000 stay unclamped, and the preview
            // ends at 800.
            var remainExp = gainExp;

            // The helper returns the flags passed in plus its own, so OR-ing into status keeps the
            // feed warnings and adds the coin, max-level and Ok bits.
            status |= StrengthenDryrunForStatus(baseCard, ref remainExp, feedsCount, status, true);

            var afterCard = new MyStudentCardVO(
                new StudentCard(
                    baseCard.Id,
                    baseCard.CardMId,
                    baseCard.TotalExp + remainExp,
                    baseCard.LimitBreakCount,
                    baseCard.QuestSkill1VO == null ? 1 : baseCard.QuestSkill1VO.Lv,
                    baseCard.QuestSkill2VO == null ? 1 : baseCard.QuestSkill2VO.Lv,
                    baseCard.QuestSkill3VO == null ? 1 : baseCard.QuestSkill3VO.Lv,
                    baseCard.CreatedAt
                )
            );

            // The preview always reports Success; in the perform methods the success type comes
            // from the server response instead.
            var result = new StrengthenStudentResultVO
            (
                status,
                StrengthenResultSuccessType.Success,
                afterCard,
                consumeCoin
            );

            return result;
        }
        
        /// <summary>
        /// gainExp is clamped in place so the preview never exceeds the experience of MaxLv; e.g.
        /// max 1000, total 900, gain 300 becomes 100.
        /// </summary>
        static StrengthenResultStatusType StrengthenDryrunForStatus(CardBaseVO baseCard, ref int gainExp, int feedsCount, StrengthenResultStatusType status, bool isStudent)
        {
            // This cost equals the caller's consumeCoin, because both use StrengthenCoinAmount
            // times feedsCount.
            var consumeCoin = baseCard.StrengthenCoinAmount * feedsCount;

            // Flag 2 is not enough coin and 4 is already max level; both are in
            // InvalidStrengthenType.
            status |= (StrengthenResultStatusType)(UserDM.Coin < consumeCoin ? 2 : 0);

            status |= (StrengthenResultStatusType)(baseCard.IsLvMax ? 4 : 0);

            // isStudent selects the level table; the ceiling is the card's own MaxLv, not the
            // rarity maximum used for evolution.
            var maxExp = isStudent ? StudentCardLvMaster.Get(baseCard.MaxLv).Exp : YokaiCardLvMaster.Get(baseCard.MaxLv).Exp;

            // Reaching the max exactly also counts; e.g. total 700 plus gain 300 with max 1000
            // sets BecomeMaxLv and leaves the gain at 300. This bit does not block Ok.
            if ((maxExp <= (baseCard.TotalExp + gainExp)))
            {
                status |= StrengthenResultStatusType.BecomeMaxLv;
                gainExp = maxExp - baseCard.TotalExp;
            }

            // status already carries the caller's flags, so Ok is withheld when the caller set
            // MaxSelectCountOver too.
            status |= ((status & InvalidStrengthenType) == 0 ? StrengthenResultStatusType.Ok : 0);
            return status;
        }

        #endregion

        #region STUDENT SKILL

        /// <summary>
        /// Single-skill preview; skill must be non-null when the item is a single-skill item, since
        /// that branch reads it.
        /// </summary>
        public static StrengthenStudentSkillResultVO StrengthenStudentSkillDryrun(MyStudentCardVO baseCard, QuestSkillVO skill, int itemMId, int count)
        {
            return StrengthenStudentSkillDryrunBase(baseCard, skill, itemMId, count);
        }

        public static void StrengthenStudentSkill(MyStudentCardVO baseCard, QuestSkillVO skill, int itemMId, int count, Action<StrengthenStudentSkillResultVO> callback)
        {
            StrengthenStudentSkillBase(baseCard, skill, itemMId, count, callback);
        }

        public static StrengthenStudentSkillResultVO StrengthenStudentAllSkillDryrun(MyStudentCardVO baseCard, int itemMId, int count)
        {
            return StrengthenStudentSkillDryrunBase(baseCard, null, itemMId, count);
        }

        public static void StrengthenStudentAllSkill(MyStudentCardVO baseCard, int itemMId, int count, Action<StrengthenStudentSkillResultVO> callback)
        {
            StrengthenStudentSkillBase(baseCard, null, itemMId, count, callback);
        }

        /// <summary>
        /// skill is used only for single-skill items; the all-skill path passes null and never
        /// reads it.
        /// </summary>
        private static StrengthenStudentSkillResultVO StrengthenStudentSkillDryrunBase(MyStudentCardVO baseCard, QuestSkillVO skill, int itemMId, int count)
        {
            var status = (StrengthenSkillResultStatusType)(0);

            // The item type decides which check applies; any item that is not a student skill item
            // throws instead of returning a status.
            var item = ItemMaster.Get(itemMId);
            switch (item.ItemType)
            {
                case ItemType.StrengthenStudentQuestSkill:
                    // Flag 4 marks the chosen skill as already at max level.
                    status |= (StrengthenSkillResultStatusType)(skill.IsLvMax ? 4 : 0);
                    break;

                case ItemType.StrengthenStudentQuestAllSkill:
                    // The all-skill item is refused only when every skill is at max; QuestSkills
                    // must hold no null entries here.
                    status |= (StrengthenSkillResultStatusType)(baseCard.QuestSkills.All(s => { return s.IsLvMax; }) ? 4 : 0);
                    break;

                default:
                    throw new Exception("Invalid ItemType.");
            }

            // Skill cost is StrengthenSkillCoinAmount per item, e.g. 30 per item with count 4
            // gives 120.
            var consumCoin = baseCard.StrengthenSkillCoinAmount * count;

            status |= (StrengthenSkillResultStatusType)(UserDM.Coin < consumCoin ? 2 : 0);

            // Unlike strengthening, any flag at all blocks Ok here.
            status |= ((status == 0) ? StrengthenSkillResultStatusType.Ok : 0);

            // The preview card is the unchanged base card; skill levels after the action are not
            // predicted.
            var afterCard = new MyStudentCardVO(new StudentCard(
                baseCard.Id,
                baseCard.CardMId,
                baseCard.TotalExp,
                baseCard.LimitBreakCount,
                baseCard.QuestSkill1VO == null ? 1 : baseCard.QuestSkill1VO.Lv,
                baseCard.QuestSkill2VO == null ? 1 : baseCard.QuestSkill2VO.Lv,
                baseCard.QuestSkill3VO == null ? 1 : baseCard.QuestSkill3VO.Lv,
                baseCard.CreatedAt)
            );

            var result = new StrengthenStudentSkillResultVO(status, afterCard, consumCoin);

            return result;
        }

        private static void StrengthenStudentSkillBase(MyStudentCardVO baseCard, QuestSkillVO skill, int itemMId, int count, Action<StrengthenStudentSkillResultVO> callback)
        {
            // The dry run has already thrown for a wrong item type, so by this point the item is
            // one of the two skill types.
            var result = StrengthenStudentSkillDryrunBase(baseCard, skill, itemMId, count);

            // Requires exactly Ok, so any extra flag, not just the blocking ones, stops the call.
            if (result.Status != StrengthenSkillResultStatusType.Ok)
            {
                throw new Exception("Can't strengthen skill.");
            }

            var item = ItemMaster.Get(itemMId);
            var questSkillMId = 0;

            // A questSkillMId of 0 tells the request to target all skills.
            if (item.ItemType == ItemType.StrengthenStudentQuestSkill)
            {
                questSkillMId = skill.QuestSkillMId;
            }
            
            // The request carries the item and count; the item stack returned in UpdatedItem
            // replaces the local one.
            ProductServerConnection.ApiCall<StrengthenStudentSkillRequest, StrengthenStudentSkillResponse>
            (
                new StrengthenStudentSkillRequest(baseCard.Id, questSkillMId, itemMId, count),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudent);
                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;
                    DataStore.Instance.ItemData.Update(res.UpdatedItem);

                    // The result card is built from the response, not read back from the store.
                    callback(
                        new StrengthenStudentSkillResultVO(
                            StrengthenSkillResultStatusType.Ok,
                            new MyStudentCardVO(res.UpdatedStudent),
                            res.ConsumedCoin
                        )
                    );

                }
            );
        }

        #endregion

        #region Limit Break : STUDENT

        public static LimitBreakStudentResultVO LimitBreakStudentDryrun(MyStudentCardVO baseCard, List<MyStudentCardVO> feeds)
        {
            // Coin cost is per feed: LimitBreakCoinAmount * feed count.
            var consumeCoinStudent = baseCard.LimitBreakCoinAmount * feeds.Count;

            // Coin and max checks come first from the shared helper, which also decides Ok. The
            // raised-skill feed bit 64 is added afterwards and never removes Ok.
            var status = LimitBreakDryrunForStatus(baseCard, feeds, consumeCoinStudent);

            status |= (LimitBreakResultStatusType)(feeds.Any(c =>
            {
                var exceeded = c.QuestSkills.FirstOrDefault(q =>
                {
                    return q != null && 1 < q.Lv;
                }) != null;
                return exceeded;
            }) ? 64 : 0);

            // Each feed adds its own limit break count plus one, capped at the maximum; e.g. base
            // 1 with feeds at 0 and 2 gives 1 + 1 + 3 = 5, then the min with
            // AppParameter.MaxLimitBreakCount.
            var afterCard = new MyStudentCardVO(new StudentCard(
                baseCard.Id,
                baseCard.CardMId,
                baseCard.TotalExp,
                Mathf.Min(baseCard.LimitBreakCount + feeds.Sum(f => f.LimitBreakCount + 1), AppParameter.MaxLimitBreakCount),
                (baseCard.QuestSkill1VO == null ? 1 : baseCard.QuestSkill1VO.Lv),
                (baseCard.QuestSkill2VO == null ? 1 : baseCard.QuestSkill2VO.Lv),
                (baseCard.QuestSkill3VO == null ? 1 : baseCard.QuestSkill3VO.Lv),
                baseCard.CreatedAt)
                );

            // The coin in the result is the full per-feed cost, even when later feeds add nothing
            // past the maximum.
            return new LimitBreakStudentResultVO
            (
                status,
                afterCard,
                consumeCoinStudent
            );
        }

        public static void LimitBreakStudent(MyStudentCardVO baseCard, List<MyStudentCardVO> feeds, Action<LimitBreakStudentResultVO> callback)
        {
            var result = LimitBreakStudentDryrun(baseCard, feeds);

            if ((result.Status & LimitBreakResultStatusType.Ok) == 0)
            {
                throw new Exception("Can't limit break.");
            }

            var ids = feeds.Select(c => c.Id).ToArray();

            ProductServerConnection.ApiCall<LimitBreakStudentRequest, LimitBreakStudentResponse>
            (
                new LimitBreakStudentRequest(baseCard.Id, ids),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudent);

                    // Feeds are removed from the local store by the ids chosen locally after the
                    // server confirms.
                    feeds.ForEach(
                        feed =>
                        {
                            DataStore.Instance.CharacterData.Students.Remove(feed.Id);
                        }
                    );

                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;

                    // The result card comes straight from the response, unlike strengthening,
                    // which reads it back with GetStudent.
                    callback(
                        new LimitBreakStudentResultVO(
                            LimitBreakResultStatusType.Ok,
                            new MyStudentCardVO(res.UpdatedStudent),
                            res.ConsumedCoin
                        )
                    );
                }
            );
        }

        #endregion

        #region YOKAI

        public static StrengthenYokaiResultVO StrengthenYokaiDryrun(MyYokaiCardVO baseCard, List<MyYokaiCardVO> feeds)
        {
            var status = (StrengthenResultStatusType)0;

            // Same three feed checks as the student path, with the same bit values.
            status |= (StrengthenResultStatusType)(feeds.Any(c => { return c.IsHighRareForStrengthen; }) ? 8 : 0);

            status |= (StrengthenResultStatusType)(AppParameter.MaxStrengthenFeedCardCount < feeds.Count ? 32 : 0);

            status |= (StrengthenResultStatusType)(feeds.Any(c =>
            {
                var exceeded = c.QuestSkills.FirstOrDefault(q =>
                {
                    return q != null && 1 < q.Lv;
                }) != null;
                return exceeded;
            }) ? 64 : 0);

            // An empty feed list gives 0 experience and 0 coin cost, so only the max-level check
            // can then block Ok.
            return StrengthenYokaiDryrun(baseCard, feeds.Sum(c => c.StrengthenExp), feeds.Count, status);
        }

        public static void StrengthenYokai(MyYokaiCardVO baseCard, List<MyYokaiCardVO> feeds, Action<StrengthenYokaiResultVO> callback)
        {
            // Same checks and order as StrengthenStudent, with yokai types and the yokai level
            // table.
            var result = StrengthenYokaiDryrun(baseCard, feeds);

            if ((result.Status & StrengthenResultStatusType.Ok) == 0)
            {
                throw new Exception("Can't strengthen.");
            }

            var feedIds = feeds.Select(c => c.Id).ToArray();

            ProductServerConnection.ApiCall<StrengthenYokaiRequest, StrengthenYokaiResponse>
            (
                new StrengthenYokaiRequest(baseCard.Id, feedIds),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.CharacterData.Update(res.UpdatedYokai);
                    feedIds.ForEach(
                        id =>
                        {
                            // Yokai feeds are removed from the Yokais collection, not from
                            // Students.
                            DataStore.Instance.CharacterData.Yokais.Remove(id);
                        }
                    );
                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;

                    callback(
                        new StrengthenYokaiResultVO(
                            StrengthenResultStatusType.Ok,
                            res.SuccessType,
                            GetYokai(res.UpdatedYokai.Id),
                            res.ConsumedCoin
                        )
                    );
                }
            );
        }

        public static StrengthenYokaiResultVO StrengthenYokaiDryrun(MyYokaiCardVO baseCard, int itemMId, int count)
        {
            // Same item arithmetic as the student path: EffectValue times count.
            var exp = ItemDM.GetItem(itemMId).EffectValue * count;
            return StrengthenYokaiDryrun(baseCard, exp, count, (StrengthenResultStatusType)0);
        }

        public static void StrengthenYokai(MyYokaiCardVO baseCard, int itemMId, int count, Action<StrengthenYokaiResultVO> callback)
        {
            var result = StrengthenYokaiDryrun(baseCard, itemMId, count);

            if ((result.Status & StrengthenResultStatusType.Ok) == 0)
            {
                throw new Exception("Can't strengthen.");
            }

            ProductServerConnection.ApiCall<StrengthenYokaiByItemRequest, StrengthenYokaiByItemResponse>
            (
                new StrengthenYokaiByItemRequest(baseCard.Id, itemMId, count),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    // No feeds to remove here; the coin total and item stack are replaced from the
                    // response.
                    DataStore.Instance.CharacterData.Update(res.UpdatedYokai);
                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;
                    DataStore.Instance.ItemData.Update(res.UpdatedItem);

                    callback(
                        new StrengthenYokaiResultVO(
                            StrengthenResultStatusType.Ok,
                            res.SuccessType,
                            GetYokai(res.UpdatedYokai.Id),
                            res.ConsumedCoin
                        )
                    );
                }
            );
        }

        /// <summary>
        /// Yokai counterpart of the private student dry run, with the same coin and clamp rules;
        /// the single skill slot in the preview becomes level 1 when null.
        /// </summary>
        private static StrengthenYokaiResultVO StrengthenYokaiDryrun(
            MyYokaiCardVO baseCard,
            int gainExp,
            int feedsCount,
            StrengthenResultStatusType status)
        {
            var consumeCoin = baseCard.StrengthenCoinAmount * feedsCount;
            var remainExp = gainExp;

            // Passing false makes the helper read the max experience from the yokai level table.
            status |= StrengthenDryrunForStatus(baseCard, ref remainExp, feedsCount, status, false);

            var afterCard = new MyYokaiCardVO(
                new YokaiCard(
                    baseCard.Id,
                    baseCard.CardMId,
                    baseCard.TotalExp + remainExp,
                    baseCard.LimitBreakCount,
                    baseCard.QuestSkillVO == null ? 1 : baseCard.QuestSkillVO.Lv,
                    baseCard.CreatedAt
                )
            );

            var result = new StrengthenYokaiResultVO
            (
                status,
                StrengthenResultSuccessType.Success,
                afterCard,
                consumeCoin
            );

            return result;
        }

        #endregion

        #region YOKAI SKILL

        public static StrengthenYokaiSkillResultVO StrengthenYokaiSkillDryrun(MyYokaiCardVO baseCard, QuestSkillVO skill, int itemMId, int count)
        {
            return StrengthenYokaiSkillDryrunBase(baseCard, skill, itemMId, count);
        }

        public static void StrengthenYokaiSkill(MyYokaiCardVO baseCard, QuestSkillVO skill, int itemMId, int count, Action<StrengthenYokaiSkillResultVO> callback)
        {
            StrengthenYokaiSkillBase(baseCard, skill, itemMId, count, callback);
        }

        public static StrengthenYokaiSkillResultVO StrengthenYokaiAllSkillDryrun(MyYokaiCardVO baseCard, int itemMId, int count)
        {
            return StrengthenYokaiSkillDryrunBase(baseCard, null, itemMId, count);
        }

        public static void StrengthenYokaiAllSkill(MyYokaiCardVO baseCard, int itemMId, int count, Action<StrengthenYokaiSkillResultVO> callback)
        {
            StrengthenYokaiSkillBase(baseCard, null, itemMId, count, callback);
        }

        private static StrengthenYokaiSkillResultVO StrengthenYokaiSkillDryrunBase(MyYokaiCardVO baseCard, QuestSkillVO skill, int itemMId, int count)
        {
            // Holds the skills to check: the chosen skill, the card's single skill, or nothing.
            var skills = new List<QuestSkillVO>();
            var item = ItemMaster.Get(itemMId);
            switch (item.ItemType)
            {
                case ItemType.StrengthenYokaiQuestSkill:
                    skills.Add(skill);
                    break;

                case ItemType.StrengthenYokaiQuestAllSkill:
                    // The all-skill item covers the single spirit skill; an empty skill slot adds
                    // nothing, so the item is refused.
                    if (baseCard.QuestSkillVO != null) skills.Add(baseCard.QuestSkillVO);
                    break;

                default:
                    throw new Exception("Invalid ItemType.");
            }

            // Cost uses the yokai card's own StrengthenSkillCoinAmount times count.
            var consumeCoin = baseCard.StrengthenSkillCoinAmount * count;

            // As for students, the preview is the unchanged card; skill levels after the action
            // are not predicted.
            var afterCard = new MyYokaiCardVO(new YokaiCard(
                baseCard.Id,
                baseCard.CardMId,
                baseCard.TotalExp,
                baseCard.LimitBreakCount,
                baseCard.QuestSkillVO == null ? 1 : baseCard.QuestSkillVO.Lv,
                baseCard.CreatedAt)
            );

            // StrengthenQuestSkillDryrun applies the max-level and coin checks to the collected
            // skills.
            var result = new StrengthenYokaiSkillResultVO(StrengthenQuestSkillDryrun(skills, consumeCoin), afterCard, consumeCoin);

            return result;
        }

        private static void StrengthenYokaiSkillBase(MyYokaiCardVO baseCard, QuestSkillVO skill, int itemMId, int count, Action<StrengthenYokaiSkillResultVO> callback)
        {
            var result = StrengthenYokaiSkillDryrunBase(baseCard, skill, itemMId, count);

            // As with students, exactly Ok is required, so any extra bit stops the call.
            if (result.Status != StrengthenSkillResultStatusType.Ok)
            {
                throw new Exception("Can't strengthen skill.");
            }

            var item = ItemMaster.Get(itemMId);
            var questSkillMId = 0;

            // questSkillMId stays 0 for the all-skill item, so skill is read only for the
            // single-skill item.
            if (item.ItemType == ItemType.StrengthenYokaiQuestSkill)
            {
                questSkillMId = skill.QuestSkillMId;
            }

            ProductServerConnection.ApiCall<StrengthenYokaiSkillRequest, StrengthenYokaiSkillResponse>
            (
                new StrengthenYokaiSkillRequest(baseCard.Id, questSkillMId, itemMId, count),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.CharacterData.Update(res.UpdatedYokai);
                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;
                    DataStore.Instance.ItemData.Update(res.UpdatedItem);

                    callback(
                        new StrengthenYokaiSkillResultVO(
                            StrengthenSkillResultStatusType.Ok,
                            new MyYokaiCardVO(res.UpdatedYokai),
                            res.ConsumedCoin
                        )
                    );

                }
            );
        }

        /// <summary>
        /// 妖怪のスキル強化の判定
        /// </summary>
        static StrengthenSkillResultStatusType StrengthenQuestSkillDryrun(List<QuestSkillVO> skills, int consumeCoin)
        {
            // All is true on an empty list, so an empty skill list sets flag 4 and Ok is withheld.
            var status = (StrengthenSkillResultStatusType)0;

            // Flag 4 is set only when every listed skill is at max level.
            status |= (StrengthenSkillResultStatusType)(skills.All(s => { return s.IsLvMax; }) ? 4 : 0);
            
            // Having exactly consumeCoin is enough; only fewer coins set bit 2.
            status |= (StrengthenSkillResultStatusType)(UserDM.Coin < consumeCoin ? 2 : 0);

            status |= ((status == 0) ? StrengthenSkillResultStatusType.Ok : 0);
            return status;
        }

        #endregion

        #region LIMIT BREAK : YOKAI

        public static LimitBreakYokaiResultVO LimitBreakYokaiDryrun(MyYokaiCardVO baseCard, List<MyYokaiCardVO> feeds)
        {
            // Yokai limit break cost, LimitBreakCoinAmount times feed count, e.g. 100 * 3 = 300.
            var consumeCoinStudent = baseCard.LimitBreakCoinAmount * feeds.Count;

            var status = LimitBreakDryrunForStatus(baseCard, feeds, consumeCoinStudent);

            status |= (LimitBreakResultStatusType)(feeds.Any(c =>
            {
                var exceeded = c.QuestSkills.FirstOrDefault(q =>
                {
                    return q != null && 1 < q.Lv;
                }) != null;
                return exceeded;
            }) ? 64 : 0);

            // Same count rule as students: each feed adds its count plus one, capped at
            // AppParameter.MaxLimitBreakCount.
            var afterCard = new MyYokaiCardVO(new YokaiCard(
                baseCard.Id,
                baseCard.CardMId,
                baseCard.TotalExp,
                Mathf.Min(baseCard.LimitBreakCount + feeds.Sum(f => f.LimitBreakCount + 1), AppParameter.MaxLimitBreakCount),
                (baseCard.QuestSkillVO == null ? 1 : baseCard.QuestSkillVO.Lv),
                baseCard.CreatedAt)
                );

            return new LimitBreakYokaiResultVO
            (
                status,
                afterCard,
                consumeCoinStudent
            );
        }

        public static void LimitBreakYokai(MyYokaiCardVO baseCard, List<MyYokaiCardVO> feeds, Action<LimitBreakYokaiResultVO> callback)
        {
            var result = LimitBreakYokaiDryrun(baseCard, feeds);

            if ((result.Status & LimitBreakResultStatusType.Ok) == 0)
            {
                throw new Exception("Can't limit break.");
            }

            var ids = feeds.Select(c => c.Id).ToArray();

            ProductServerConnection.ApiCall<LimitBreakYokaiRequest, LimitBreakYokaiResponse>
            (
                new LimitBreakYokaiRequest(baseCard.Id, ids),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.CharacterData.Update(res.UpdatedYokai);

                    // Feeds are removed from Yokais only after the server responds.
                    feeds.ForEach(feed =>
                    {
                        DataStore.Instance.CharacterData.Yokais.Remove(feed.Id);
                    });

                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;

                    callback(
                        new LimitBreakYokaiResultVO(
                            LimitBreakResultStatusType.Ok,
                            new MyYokaiCardVO(res.UpdatedYokai),
                            res.ConsumedCoin)
                        );
                }
            );
        }

        private static LimitBreakResultStatusType LimitBreakDryrunForStatus<T>(CardBaseVO baseCard, List<T> feeds, int consumeCoin)
            where T : CardBaseVO
        {
            var status = (LimitBreakResultStatusType)0;

            // Having exactly consumeCoin is enough; only fewer coins set bit 2.
            status |= (LimitBreakResultStatusType)(UserDM.Coin < consumeCoin ? 2 : 0);
            // Bit 4 depends only on the base card already being at max, regardless of the feeds.
            status |= (LimitBreakResultStatusType)(baseCard.IsLimitBreakMax ? 4 : 0);

            // BecomeMaxLimitBreak is only checked with two or more feeds, and is set only when a
            // feed remains after the maximum is already reached.
            if (1 < feeds.Count)
            {
                // A local copy, so the simulation never changes the base card's own count.
                var baseLimitBreakCount = baseCard.LimitBreakCount;

                var isBecomeMax = false;

                // e.g. max 4, base 1, feeds at 2 and 0: the first feed brings the count to 4 and
                // sets isBecomeMax, so the second feed sets BecomeMaxLimitBreak. With feeds at 0
                // and 0 the count only reaches 3 and nothing is set.
                foreach (var feed in feeds)
                {
                    if (isBecomeMax)
                    {
                        status |= LimitBreakResultStatusType.BecomeMaxLimitBreak;
                        break;
                    }
                    else
                    {
                        baseLimitBreakCount += feed.LimitBreakCount + 1;
                        isBecomeMax |= baseLimitBreakCount >= AppParameter.MaxLimitBreakCount;
                    }
                }
            }

            // Only not enough coin and already at max block Ok; becoming max and raised-skill
            // feeds are warnings.
            status |= ((status & InvalidLimitBreakType) == 0 ? LimitBreakResultStatusType.Ok : 0);
            return status;
        }

        #endregion
    }
}

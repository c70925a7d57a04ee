/*
 * Previews and performs card evolution for student and yokai cards. Each dry run builds the
 * evolved card from the base card's after-evolution master id and carries over any experience
 * beyond the rarity's max level. It then asks ValidateEvolution for a status built from item, coin
 * and level checks against local data. Each perform method reruns the dry run and throws unless Ok
 * is set, then sends only the card id. On response it writes missions, items, the card, its album
 * and the coin total into DataStore before calling back with the server's card and consumed coin.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Product.DM.Private;

namespace Product.DM
{
    public static partial class CardDM
    {
        #region EVOLVE STUDENT

        /// <summary>
        /// Required items depend only on character type and rarity, not on the particular card.
        /// </summary>
        public static List<ItemVO> GetStudentEvolutionItems(MyStudentCardVO baseCard)
        {
            // The rarity is read from the base card, so two cards of the same kind and rarity
            // always get the same list.
            var query = string.Format("WHERE character_type = {0} AND rare = {1}", (int)CharacterType.Student, baseCard.Rare);

            // Each master row becomes an ItemVO of item master id and amount; an empty result
            // gives an empty list, which ValidateEvolution treats as no item shortage.
            var list = EvolutionRequiredItemMaster.GetList(query).Select(i => new ItemVO(i.ItemMId, i.Amount)).ToList();

            return list;
        }
        
        public static EvolutionStudentResultVO EvolutionStudentDryrun(MyStudentCardVO baseCard)
        {
            // Cards with no evolved form throw instead of returning a status.
            if (! baseCard.IsSettingEvolutionCardMId)
            {
                throw new Exception("Invalid Evolution Base Card !!");
            }

            var mId = baseCard.AfterEvolutionCardMId;

            var maxExp = StudentCardLvMaster.Get(GetRareMaxLv(baseCard.Rare)).Exp;
            // Experience beyond the rarity's max level carries over to the evolved card; e.g.
            // total 1200 with max 1000 leaves 200, never below 0.
            var remainExp = Mathf.Max(baseCard.TotalExp - maxExp, 0);

            // The preview keeps the id, limit break count and creation time, swaps in the evolved
            // master id and the carried-over experience, and turns empty skill slots into level 1.
            var afterCard = new MyStudentCardVO(new StudentCard
            (
                baseCard.Id,
                mId,
                remainExp,
                baseCard.LimitBreakCount,
                baseCard.QuestSkill1VO == null ? 1 : baseCard.QuestSkill1VO.Lv,
                baseCard.QuestSkill2VO == null ? 1 : baseCard.QuestSkill2VO.Lv,
                baseCard.QuestSkill3VO == null ? 1 : baseCard.QuestSkill3VO.Lv,
                baseCard.CreatedAt
            ));

            var evolutionItems = GetStudentEvolutionItems(baseCard);
            // The coin in the result is the base card's EvolutionCoin, the same amount
            // ValidateEvolution compares with the user's coins.
            var result = new EvolutionStudentResultVO(ValidateEvolution(baseCard, evolutionItems, baseCard.Rare, baseCard.Lv), afterCard, baseCard.EvolutionCoin);

            return result;
        }

        public static void EvolutionStudent(MyStudentCardVO baseCard, Action<EvolutionStudentResultVO> callback)
        {
            // The dry run is recomputed for the error message, so a failure reads the store twice.
            if ((EvolutionStudentDryrun(baseCard).Status & EvolutionStatusType.Ok) == 0)
            {
                throw new Exception(string.Format("Can't evolve.: {0}", EvolutionStudentDryrun(baseCard).Status));
            }
            
            // Only the base card id is sent; the items and coin to spend are not listed in the
            // request.
            ProductServerConnection.ApiCall<EvolveStudentRequest, EvolveStudentResponse>
            (
                new EvolveStudentRequest(baseCard.Id),
                res =>
                {
                    // The store is updated before the callback, so anything that reads DataStore
                    // inside the callback sees the evolved card and new totals. The coin total is
                    // replaced with the server's value rather than reduced locally.
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.ItemData.Update(res.UpdatedItems);
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudent);
                    DataStore.Instance.CharacterData.Update(res.UpdatedStudentAlbum);
                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;
                    
                    // The status is always Ok here, because this code runs only inside the
                    // response handler.
                    callback.SafeInvoke(
                        new EvolutionStudentResultVO(
                            EvolutionStatusType.Ok,
                            new MyStudentCardVO(res.UpdatedStudent),
                            res.ConsumedCoin
                        )
                    );
                }
            );
        }

        #endregion

        #region EVOLVE YOKAI

        public static List<ItemVO> GetYokaiEvolutionItems(MyYokaiCardVO baseCard)
        {
            var query = string.Format("WHERE character_type = {0} AND rare = {1}", (int)CharacterType.Yokai, baseCard.Rare);

            var list = EvolutionRequiredItemMaster.GetList(query).Select(i => new ItemVO(i.ItemMId, i.Amount)).ToList();

            return list;
        }

        public static EvolutionYokaiResultVO EvolutionYokaiDryrun(MyYokaiCardVO baseCard)
        {
            if (!baseCard.IsSettingEvolutionCardMId)
            {
                throw new Exception("Invalid Evolution Base Card !!");
            }

            var mId = baseCard.AfterEvolutionCardMId;

            // Same carry-over as the student path but with the yokai level table; e.g. total 800
            // with max 1000 gives Max(-200, 0) = 0.
            var maxExp = YokaiCardLvMaster.Get(GetRareMaxLv(baseCard.Rare)).Exp;
            var remainExp = Mathf.Max(baseCard.TotalExp - maxExp, 0);

            var afterCard = new MyYokaiCardVO(new YokaiCard
            (
                baseCard.Id,
                mId,
                remainExp,
                baseCard.LimitBreakCount,
                baseCard.QuestSkillVO.Lv,
                baseCard.CreatedAt
            ));

            var evolutionItems = GetYokaiEvolutionItems(baseCard);
            var result = new EvolutionYokaiResultVO(ValidateEvolution(baseCard, evolutionItems, baseCard.Rare, baseCard.Lv), afterCard, baseCard.EvolutionCoin);

            return result;
        }

        public static void EvolutionYokai(MyYokaiCardVO baseCard, Action<EvolutionYokaiResultVO> callback)
        {
            // Unlike the student path, the failure message does not include the status.
            if ((EvolutionYokaiDryrun(baseCard).Status & EvolutionStatusType.Ok) == 0)
            {
                throw new Exception("Can't evolve");
            }
            
            ProductServerConnection.ApiCall<EvolveYokaiRequest, EvolveYokaiResponse>
            (
                new EvolveYokaiRequest(baseCard.Id),
                res =>
                {
                    DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
                    DataStore.Instance.ItemData.Update(res.UpdatedItems);
                    DataStore.Instance.CharacterData.Update(res.UpdatedYokai);
                    DataStore.Instance.CharacterData.Update(res.UpdatedYokaiAlbum);
                    DataStore.Instance.UserData.Status.Coin = res.UpdatedCoin;
                    
                    callback.SafeInvoke(
                        new EvolutionYokaiResultVO(
                            EvolutionStatusType.Ok,
                            new MyYokaiCardVO(res.UpdatedYokai),
                            res.ConsumedCoin
                        )
                    );
                }
            );
        }

        #endregion

        /// <summary>
        /// Every failing check is reported at once; Ok replaces the status only when none fail.
        /// </summary>
        static EvolutionStatusType ValidateEvolution(CardBaseVO baseCard, List<ItemVO> requiredItems, int rare, int lv)
        {
            // Starts with no flags so each failed check ORs in its own bit; e.g. short on coin and
            // level gives NotEnoughCoin | NotEnoughLv without Ok.
            var status = (EvolutionStatusType)0;

            var enough = true;
            foreach (var required in requiredItems)
            {
                // All required items are checked even after one falls short, so one flag covers
                // any shortage.
                enough &= (required.Amount <= ItemDM.GetItem(required.Id).Amount);
            }
            if (!enough)
            {
                status |= EvolutionStatusType.NotEnoughItem;
            }

            // The coin requirement comes from the card itself, not from the required item list.
            var consumeCoin = baseCard.EvolutionCoin;

            if (UserDM.Coin < consumeCoin)
            {
                status |= EvolutionStatusType.NotEnoughCoin;
            }

            // The card must reach its rarity's max level before it can evolve.
            int requiredLv = GetRareMaxLv(rare);
            // The level passed in is compared with the max level of the rarity passed in; a card
            // one level short sets NotEnoughLv and nothing else from this check.
            if (lv < requiredLv)
            {
                status |= EvolutionStatusType.NotEnoughLv;
            }

            if (status == 0)
            {
                status = EvolutionStatusType.Ok;
            }

            return status;
        }
    }
}

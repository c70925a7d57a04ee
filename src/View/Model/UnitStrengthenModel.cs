/*
 * Holds the state of the unit strengthening screen for yokai or students and routes each action to
 * one of four execute models, chosen by the current StrengthenType. The screen sets a mode with
 * ChangeStrengthenType and fetches candidates with GetCardList(bool). It records choices through
 * SelectBaseCard, SelectFeeds and SelectFeedItem, then calls a dryrun for a preview,
 * GetConfirmInfo and the matching Execute method. There are two base-card slots, one for evolution
 * and one shared by the other modes; each is restored from CardDM on construction and written back
 * by SaveBaseCard. Feed cards are cleared on a mode change, but the item selection is kept until
 * ResetFeedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
    /// <summary>強化モデル</summary>
    public class UnitStrengthenModel : UnitListBaseModel
    {
        /// <summary>強化タイプ</summary>
        public enum StrengthenType
        {
            /// <summary>カード強化</summary>
            StrengthenByCard,
            /// <summary>アイテム強化</summary>
            StrengthenByItem,
            /// <summary>限界突破</summary>
            LimitBreak,
            /// <summary>進化(覚醒)</summary>
            Evolution,
        }

        /// <summary>
        /// Localized word for the unit kind, inserted into the level-max error text.
        /// </summary>
        private readonly string targetName;

        /// <summary>
        /// Starts at StrengthenByCard, the enum's default value, which matches the strengthen
        /// request type passed to the base constructor.
        /// </summary>
        private StrengthenType strengthenType;

        /// <summary>
        /// One execute model per mode; ExecuteModel indexes this by the mode active at call time,
        /// so every dryrun and execute goes to that mode's model.
        /// </summary>
        private readonly IDictionary<StrengthenType,IUnitStrengthenExecuteModel> executeModels;

        private IUnitStrengthenExecuteModel ExecuteModel => executeModels[strengthenType];

        /// <summary>
        /// Card, item and limit-break modes share this slot, so a base card chosen in one of them
        /// stays chosen when switching among them; evolution uses its own slot.
        /// </summary>
        private UnitListInfo strengthenBaseCard;
        private UnitListInfo evolutionBaseCard;

        /// <summary>
        /// Null until SelectFeedItem first runs, and null again after ResetFeedItem.
        /// </summary>
        private ItemSelectedParam itemSelectedParam;

        /// <summary>
        /// アイテム選択情報
        /// </summary>
        private class ItemSelectedParam
        {
            public readonly UnitStrengthenItemInfo FeedItem;
            public int UseCount;
            public int SkillId;
            public ItemSelectedParam(UnitStrengthenItemInfo feedItem)
            {
                FeedItem = feedItem;
                // -1 means no skill chosen; SelectFeedItem and ExecuteItemStrengthenDryrun both
                // treat -1 as "not given".
                SkillId = -1;
            }
        }

        /// <summary>
        /// 強化モデル
        /// </summary>
        /// <param name="isYokai"></param>
        public UnitStrengthenModel(bool isYokai) : base(isYokai, isYokai
            ? CardListRequestType.YokaiStrengthen
            : CardListRequestType.StudentStrengthen)
        {
            IsYokai = isYokai;

            targetName = Localizer.Localize(isYokai
                ? "UI_TITLE_MONSTER"
                : "UI_TITLE_STUDENT");

            SelectedFeedsCards = new List<UnitListInfo>();

            // Each slot is restored from the base card CardDM saved for that kind, or stays null
            // if none is saved.
            strengthenBaseCard = GetSavedBaseCard(CardDM.StrengthenBaseType.Strengthen);
            evolutionBaseCard = GetSavedBaseCard(CardDM.StrengthenBaseType.Evolution);

            executeModels = new Dictionary<StrengthenType, IUnitStrengthenExecuteModel>()
            {
                {StrengthenType.StrengthenByCard, new UnitStrengthenCardExecuteModel()},
                {StrengthenType.StrengthenByItem, new UnitStrengthenItemExecuteModel()},
                {StrengthenType.LimitBreak, new UnitStrengthenLimitBreakExecuteModel()},
                {StrengthenType.Evolution, new UnitEvolutionExecuteModel()},
            };
        }

        /// <summary>選択可能な最大の選択アイテム数</summary>
        public override int MaxSelectElementCount
            => strengthenType switch
            {
                StrengthenType.StrengthenByCard => AppParameter.MaxStrengthenFeedCardCount,
                StrengthenType.StrengthenByItem => SelectedFeedItem == null
                    ? 0
                    : Mathf.Min(itemSelectedParam.FeedItem.Amount, AppParameter.MaxStrengthenFeedItemCount),
                StrengthenType.LimitBreak => AppParameter.MaxLimitBreakCount,
                _ => 1
            };

        /// <summary>選択中のベースカード</summary>
        public UnitListInfo SelectedBaseCard
        {
            // Reads the slot of the current mode, so the same property yields different cards
            // before and after ChangeStrengthenType.
            get => strengthenType == StrengthenType.Evolution ? evolutionBaseCard : strengthenBaseCard;
            private set
            {
                if (strengthenType == StrengthenType.Evolution)
                {
                    evolutionBaseCard = value;
                    return;
                }
                strengthenBaseCard = value;
            }
        }

        /// <summary>初期表示のベースカード</summary>
        public CardStatusInfo InitBaseCard
        {
            // Checks the saved base card against current data; if the card no longer exists or its
            // rarity differs from the stored one, the getter clears the current slot and returns
            // EmptyCard.
            get
            {
                var baseCard = SelectedBaseCard;
                if (baseCard != null)
                {
                    if (isYokai)
                    {
                        var yokai = CardDM.GetYokai(baseCard.Id);
                        if (yokai != null && yokai.Rare == baseCard.Rarity)
                        {
                            return baseCard;
                        }
                    }
                    else
                    {
                        var student = CardDM.GetStudent(baseCard.Id);
                        if (student != null && student.Rare == baseCard.Rarity)
                        {
                            return baseCard;
                        }
                    }
                    // The cleared slot is only held in memory here; it is written back only when
                    // SaveBaseCard runs.
                    SelectedBaseCard = null;
                }
                return EmptyCard;
            }
        }

        /// <summary>選択中の素材カード</summary>
        public List<UnitListInfo> SelectedFeedsCards { get; private set; }

        /// <summary>選択中の素材アイテム</summary>
        public UnitStrengthenItemInfo SelectedFeedItem => itemSelectedParam == null ? null : itemSelectedParam.FeedItem;

        /// <summary>カード選択が完了しているか</summary>
        public bool IsCompleteCardSetting => SelectedBaseCard != null && SelectedFeedsCards.Count > 0;

        /// <summary>ベースカードが強化上限に達しているか</summary>
        public bool IsBaseCardMaxStrengthenCount
        {
            // Returns false with no base card; otherwise each mode has its own ceiling: level max
            // for card and item, the configured limit-break count, or already evolved.
            get
            {
                var baseCard = SelectedBaseCard;
                if (baseCard == null)
                {
                    return false;
                }
                switch (strengthenType)
                {
                    case StrengthenType.StrengthenByCard:
                    case StrengthenType.StrengthenByItem:
                        return baseCard.IsLvMax;
                    case StrengthenType.LimitBreak:
                        return baseCard.LimitBreakCount >= AppParameter.MaxLimitBreakCount;
                    case StrengthenType.Evolution:
                        return baseCard.IsEvolution;
                    default:
                        return false;
                }
            }
        }

        /// <summary>強化上限エラー文言</summary>
        public string MaxStrengthenCountErrorText
        {
            get
            {
                switch (strengthenType)
                {
                    case StrengthenType.StrengthenByCard:
                    case StrengthenType.StrengthenByItem:
                        // The format placeholder receives targetName, so the message names yokai
                        // or students.
                        return string.Format(Localizer.Localize("UI_DES_BASE_LEVEL_MAX_ERROR"), targetName);
                    case StrengthenType.LimitBreak:
                        return Localizer.Localize("UI_DES_LIMIT_BREAK_MAX_ERROR");
                    case StrengthenType.Evolution:
                        return Localizer.Localize("UI_DES_ALREADY_AWAKENING_ERROR");
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>コイン不足文言</summary>
        public string NotEnoughCoinText
        {
            get
            {
                switch (strengthenType)
                {
                    case StrengthenType.StrengthenByCard:
                    case StrengthenType.StrengthenByItem:
                        return Localizer.Localize("UI_DES_STRENGTHENING_NOT_ENOUGH_COIN_ERROR");
                    case StrengthenType.LimitBreak:
                        return Localizer.Localize("UI_DES_LIMIT_BREAK_NOT_ENOUGH_COIN_ERROR");
                    case StrengthenType.Evolution:
                        return Localizer.Localize("UI_DES_AWAKENING_NOT_ENOUGH_COIN_ERROR");
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>説明文言</summary>
        public string InformationText => Localizer.Localize(strengthenType == StrengthenType.Evolution
            ? "UI_DES_AWAKENING"
            : "UI_DES_STRENGTHENING");

        /// <summary>所持コイン</summary>
        public string UserCoinText => UserDM.Coin.ToString();

        public bool IsYokai { get; private set; }

        /// <summary>カードリスト取得</summary>
        public override List<UnitListInfo> GetCardList()
        {
            // Saves the current request first, then loads the list for the request type set by the
            // constructor or ChangeStrengthenType.
            SaveCardListRequest();
            var request = CardDM.GetCardListRequest(cardListRequestType.Value);
            // In evolution mode every entry is built as UnitEvolutionListInfo; other modes build
            // plain UnitListInfo with 0 as the second argument.
            var isEvolution = strengthenType == StrengthenType.Evolution;
            return isYokai
                ? CardDM.GetYokais(request).Select(y => isEvolution ? new UnitEvolutionListInfo(y) : new UnitListInfo(y, 0)).ToList()
                : CardDM.GetStudents(request).Select(s => isEvolution ? new UnitEvolutionListInfo(s) : new UnitListInfo(s, 0)).ToList();
        }

        /// <summary>強化タイプ変更</summary>
        public void ChangeStrengthenType(StrengthenType strengthenType)
        {
            // Choosing the active mode again returns early and keeps the current feed selection.
            if (this.strengthenType == strengthenType)
            {
                return;
            }

            // Only feed cards are dropped on a real change; both base-card slots and the item
            // selection are kept.
            SelectedFeedsCards.Clear();
            this.strengthenType = strengthenType;

            // Card and item modes share the strengthen list request; limit break and evolution
            // each load their own kind of list.
            switch (strengthenType)
            {
                case StrengthenType.StrengthenByCard:
                case StrengthenType.StrengthenByItem:
                    cardListRequestType.Value = isYokai ? CardListRequestType.YokaiStrengthen : CardListRequestType.StudentStrengthen;
                    break;
                case StrengthenType.LimitBreak:
                    cardListRequestType.Value = isYokai ? CardListRequestType.YokaiLimitBreak : CardListRequestType.StudentLimitBreak;
                    break;
                case StrengthenType.Evolution:
                    cardListRequestType.Value = isYokai ? CardListRequestType.YokaiEvolution : CardListRequestType.StudentEvolution;
                    break;
            }
        }

        /// <summary>ベース/素材用のカードリスト取得</summary>
        public List<UnitListInfo> GetCardList(bool isBaseCard)
        {
            // The CardMId filter is reset on every call and set again only in limit-break mode, so
            // it never carries over from an earlier list.
            SelectConditionInfo.CardMId = null;
            if (isBaseCard)
            {
                // The base list excludes the chosen feeds; in limit break it is also narrowed to
                // the first feed's CardMId, so base and feeds share one CardMId.
                SelectConditionInfo.ExcludeCardIds = SelectedFeedsCards.Select(c => c.Id).ToList();
                if (strengthenType == StrengthenType.LimitBreak && SelectedFeedsCards.Count > 0)
                {
                    SelectConditionInfo.CardMId = SelectedFeedsCards[0].CardMId;
                }
            }
            else
            {
                // The feed list excludes the base card and, in limit break, shows only cards with
                // the base card's CardMId.
                var excludeIds = new List<long>();
                if (SelectedBaseCard != null)
                {
                    excludeIds.Add(SelectedBaseCard.Id);
                    if (strengthenType == StrengthenType.LimitBreak)
                    {
                        SelectConditionInfo.CardMId = SelectedBaseCard.CardMId;
                    }
                }
                SelectConditionInfo.ExcludeCardIds = excludeIds;
            }

            var cardList = GetCardList();
            if (strengthenType == StrengthenType.Evolution)
            {
                // Evolution lists only cards that are not yet evolved and have evolution data set.
                cardList = cardList.Where(c => !c.IsEvolution && c.IsSettingEvolutionCard).ToList();
            }

            // The list holds new objects, so each selected card is swapped for its new instance
            // and keeps the Index it had; a selected card missing from the new list stays as it
            // was.
            if (isBaseCard && SelectedBaseCard != null)
            {
                var card = cardList.FirstOrDefault(c => c.Id == SelectedBaseCard.Id);
                if (card != null)
                {
                    card.Index.Value = SelectedBaseCard.Index.Value;
                    SelectedBaseCard = card;
                }
            }
            else if (!isBaseCard && SelectedFeedsCards.Count > 0)
            {
                for (int i = 0; i < SelectedFeedsCards.Count; i++)
                {
                    var currentFeedCard = SelectedFeedsCards[i];
                    var card = cardList.FirstOrDefault(c => c.Id == currentFeedCard.Id);
                    if (card == null)
                    {
                        continue;
                    }
                    card.Index.Value = currentFeedCard.Index.Value;
                    SelectedFeedsCards[i] = card;
                }
            }

            return cardList;
        }

        /// <summary>ベースカード選択</summary>
        public void SelectBaseCard(UnitListInfo baseCard)
        {
            SelectedBaseCard = baseCard;
        }

        /// <summary>素材カード選択</summary>
        public void SelectFeeds(List<UnitListInfo> feeds)
        {
            SelectedFeedsCards.Clear();
            SelectedFeedsCards.AddRange(feeds);
        }

        /// <summary>素材アイテム選択</summary>
        public void SelectFeedItem(UnitStrengthenItemInfo feedItem = null, int useCount = 0, int skillId = -1)
        {
            // The item is taken only when no selection exists; later calls keep that first item
            // and update only count and skill until ResetFeedItem clears it.
            if (itemSelectedParam == null)
            {
                itemSelectedParam = new ItemSelectedParam(feedItem);
            }
            // 0 for useCount and -1 for skillId mean "leave unchanged", so a call with only a
            // skill keeps the count already chosen.
            if (useCount > 0)
            {
                itemSelectedParam.UseCount = useCount;
            }
            if (skillId > -1)
            {
                itemSelectedParam.SkillId = skillId;
            }
        }

        /// <summary>素材アイテムのリセット</summary>
        public void ResetFeedItem()
        {
            itemSelectedParam = null;
        }

        /// <summary>ベースカード保存</summary>
        public void SaveBaseCard()
        {
            // Saves to the evolution slot in evolution mode and to the shared strengthen slot
            // otherwise.
            SaveBaseCard(strengthenType == StrengthenType.Evolution
                ? CardDM.StrengthenBaseType.Evolution
                : CardDM.StrengthenBaseType.Strengthen);
        }

        /// <summary>ベースカードのみでのドライラン</summary>
        public IUnitStrengthenResultInfo ExecuteBaseCardDryrun(UnitListInfo baseCard)
        {
            // Card and limit-break previews get null feeds, which fall back to the current
            // selection; item mode ignores baseCard and uses the stored base card and item state.
            switch (strengthenType)
            {
                case StrengthenType.StrengthenByCard:
                    return ExecuteUnitStrengthenDryrun(baseCard, null);
                case StrengthenType.StrengthenByItem:
                    return ExecuteItemStrengthenDryrun(0, -1);
                case StrengthenType.LimitBreak:
                    return ExecuteLimitBreakDryrun(baseCard, null);
                case StrengthenType.Evolution:
                    return ExecuteEvolutionDryrun(baseCard);
                default:
                    return null;
            }
        }

        /// <summary>カード強化ドライラン</summary>
        public IUnitStrengthenResultInfo ExecuteUnitStrengthenDryrun(UnitListInfo baseCard = null, List<UnitListInfo> feedCards = null)
        {
            // Null arguments fall back to the current selection, so a call with no arguments
            // previews what is chosen now.
            baseCard = baseCard ?? SelectedBaseCard;
            feedCards = feedCards ?? SelectedFeedsCards;
            return ExecuteModel.Dryrun(UnitStrengthenCardExecuteModel.CreateParam(baseCard, feedCards));
        }

        /// <summary>カード強化実行</summary>
        public void ExecuteUnitStrengthen(Action<IUnitStrengthenResultInfo> callback)
        {
            ExecuteModel.Execute(UnitStrengthenCardExecuteModel.CreateParam(SelectedBaseCard, SelectedFeedsCards), callback);
        }

        /// <summary>限界突破ドライラン</summary>
        public IUnitStrengthenResultInfo ExecuteLimitBreakDryrun(UnitListInfo baseCard = null, List<UnitListInfo> feedCards = null)
        {
            // Same fallback as the card dryrun; the call reaches ExecuteModel, so it expects
            // LimitBreak to be the active mode.
            baseCard = baseCard ?? SelectedBaseCard;
            feedCards = feedCards ?? SelectedFeedsCards;
            return ExecuteModel.Dryrun(UnitStrengthenLimitBreakExecuteModel.CreateParam(baseCard, feedCards));
        }

        /// <summary>限界突破実行</summary>
        public void ExecuteLimitBreak(Action<IUnitStrengthenResultInfo> callback)
        {
            ExecuteModel.Execute(UnitStrengthenLimitBreakExecuteModel.CreateParam(SelectedBaseCard, SelectedFeedsCards), callback);
        }

        /// <summary>アイテム強化ドライラン</summary>
        public IUnitStrengthenResultInfo ExecuteItemStrengthenDryrun(int useCount = 0, int skillId = -1)
        {
            // Without a selection, a temporary param with a null item and skill -1 is used. 0 and
            // -1 mean "take the stored value": with UseCount 3 stored, (0, -1) previews 3 items
            // with the stored skill, while (5, -1) previews 5.
            var selectedParam = itemSelectedParam ?? new ItemSelectedParam(null);
            useCount = useCount == 0 ? selectedParam.UseCount : useCount;
            skillId = skillId == -1 ? selectedParam.SkillId : skillId;
            return ExecuteModel.Dryrun(UnitStrengthenItemExecuteModel.CreateParam(SelectedBaseCard, selectedParam.FeedItem, useCount, skillId));
        }

        /// <summary>アイテム強化実行</summary>
        public void ExecuteItemStrengthen(Action<IUnitStrengthenResultInfo> callback)
        {
            // Reads itemSelectedParam directly, so SelectFeedItem must have been called before
            // this.
            ExecuteModel.Execute(UnitStrengthenItemExecuteModel.CreateParam(SelectedBaseCard, itemSelectedParam.FeedItem,
                itemSelectedParam.UseCount, itemSelectedParam.SkillId), callback);
        }

        /// <summary>覚醒ドライラン</summary>
        public IUnitStrengthenResultInfo ExecuteEvolutionDryrun(UnitListInfo baseCard = null)
        {
            baseCard = baseCard ?? SelectedBaseCard;
            return ExecuteModel.Dryrun(UnitEvolutionExecuteModel.CreateParam(baseCard));
        }

        /// <summary>覚醒実行</summary>
        public void ExecuteEvolution(Action<IUnitStrengthenResultInfo> callback)
        {
            // The caller's callback runs first; then the current slot is cleared and saved empty,
            // so the next visit starts with no base card.
            ExecuteModel.Execute(UnitEvolutionExecuteModel.CreateParam(SelectedBaseCard), resultInfo =>
            {
                callback.SafeInvoke(resultInfo);
                SelectedBaseCard = null;
                SaveBaseCard();
            });
        }

        /// <summary>確認情報取得</summary>
        public IStrengthenConfirmInfo GetConfirmInfo(IUnitStrengthenResultInfo dryrunResult)
        {
            // Evolution has no confirmation info here and gets null.
            switch (strengthenType)
            {
                case StrengthenType.StrengthenByCard:
                case StrengthenType.StrengthenByItem:
                    return new UnitStrengthenConfirmInfo(isYokai, dryrunResult as UnitStrengthenResultInfo);
                case StrengthenType.LimitBreak:
                    return new UnitLimitBreakConfirmInfo(dryrunResult as UnitLimitBreakResultInfo);
            }
            return null;
        }

        /// <summary>素材選択数の検証</summary>
        public string ValidateSelectFeedCount(List<UnitListInfo> feedCards)
        {
            // In item mode this reads the selected feed item, so it is 0 if no item was
            // selected.
            var maxCount = MaxSelectElementCount;
            // Card mode puts the limit in the message: with a limit of 5 and six feeds, the text
            // is formatted with 5. Limit break uses a fixed message, and other modes return null.
            if (strengthenType == StrengthenType.StrengthenByCard)
            {
                if (feedCards.Count > maxCount)
                {
                    return string.Format(Localizer.Localize("UI_DES_SELECT_LIMIT_OVER_ERROR"), maxCount);
                }
            }
            else if (strengthenType == StrengthenType.LimitBreak && feedCards.Count > maxCount)
            {
                return Localizer.Localize("UI_DES_LIMIT_BREAK_MAX_ERROR");
            }
            return null;
        }

        /// <summary>強化アイテム一覧取得</summary>
        public List<UnitStrengthenItemInfo> GetStrengthenItemList()
        {
            // Five item kinds for the current unit kind: experience, skill level and three stat-up
            // kinds.
            var itemTypes = new[]
            {
                isYokai ? ItemType.YokaiExp : ItemType.StudentExp,
                isYokai ? ItemType.YokaiSkillLevel : ItemType.StudentSkillLevel,
                isYokai ? ItemType.YokaiHpUp : ItemType.StudentHpUp,
                isYokai ? ItemType.YokaiAttackUp : ItemType.StudentAttackUp,
                isYokai ? ItemType.YokaiDefenseUp : ItemType.StudentDefenseUp,
            };
            var result = new List<UnitStrengthenItemInfo>();
            itemTypes.ForEach(t => result.AddRange(ItemDM.GetItemList(t).Select(i => new UnitStrengthenItemInfo(i))));
            // Merges the kinds into one list ordered by ItemMId ascending.
            result.Sort((a, b) => a.ItemMId - b.ItemMId);
            return result;
        }

        /// <summary>アイテム強化用ベースカード取得</summary>
        public StrengthenBaseCardInfo GetItemStrengthenBaseCard()
        {
            if (SelectedBaseCard == null)
            {
                return null;
            }
            if (isYokai)
            {
                // Rebuilds the info from CardDM data looked up by Id, keeping the selection's
                // Index.
                return new StrengthenBaseCardInfo(CardDM.GetYokai(SelectedBaseCard.Id), SelectedBaseCard.Index.Value);
            }
            return new StrengthenBaseCardInfo(CardDM.GetStudent(SelectedBaseCard.Id), SelectedBaseCard.Index.Value);
        }

        /// <summary>覚醒アイテム一覧取得</summary>
        public List<UnitEvolutionItemInfo> GetEvolutionItems()
        {
            var baseCard = SelectedBaseCard;
            if (baseCard == null)
            {
                // Without a base card an empty list is returned rather than null.
                return new List<UnitEvolutionItemInfo>();
            }
            return isYokai
                ? CardDM.GetYokaiEvolutionItems(CardDM.GetYokai(baseCard.Id)).Select(i => new UnitEvolutionItemInfo(i)).ToList()
                : CardDM.GetStudentEvolutionItems(CardDM.GetStudent(baseCard.Id)).Select(i => new UnitEvolutionItemInfo(i)).ToList();
        }

        /// <summary>保存済みベースカード取得</summary>
        private UnitListInfo GetSavedBaseCard(CardDM.StrengthenBaseType baseType)
        {
            Func<UnitListInfo> createCard = () =>
            {
                if (isYokai)
                {
                    var yokai = CardDM.GetYokaiBase(baseType);
                    return yokai != null ? new UnitListInfo(yokai, 0) : null;
                }
                var student = CardDM.GetStudentBase(baseType);
                return student != null ? new UnitListInfo(student, 0) : null;
            };
            var card = createCard();
            if (card != null)
            {
                // A restored card gets Index 1; when nothing is saved the result is null and the
                // slot starts empty.
                card.Index.Value = 1;
            }
            return card;
        }

        /// <summary>ベースカード保存</summary>
        private void SaveBaseCard(CardDM.StrengthenBaseType baseType)
        {
            if (isYokai)
            {
                // A null selection is saved as null, clearing the stored base for that slot.
                CardDM.SetYokaiBase(baseType, SelectedBaseCard != null ? CardDM.GetYokai(SelectedBaseCard.Id) : null);
                return;
            }
            CardDM.SetStudentBase(baseType, SelectedBaseCard != null ? CardDM.GetStudent(SelectedBaseCard.Id) : null);
        }
    }
}

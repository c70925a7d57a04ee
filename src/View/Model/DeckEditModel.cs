/*
 * Backs the deck editing screen for one deck. It holds a working copy of the deck plus a snapshot
 * taken at load or at the last save, and tracks what the player has tapped: a deck slot, a card in
 * the owned-card list, or the remove button. Taps go through SelectedListCard, SelectedDeckCard
 * and RemoveDeckCard, which either record a selection or call ChangeCard to write a card id into a
 * slot, and ResetParam clears the selection. The derived State decides how GetCardList flags each
 * owned card. ChangeDeck saves the working copy and refreshes the snapshot that IsChangeDeck
 * compares against.
 */
using System;
using System.Linq;
using Product.DM;
using System.Collections.Generic;

namespace Product.View.Model
{
    public class DeckEditModel : UnitListBaseModel
    {
        /// <summary>
        /// Index of the edited deck in DeckDM, set once by the constructor and used to load both
        /// DeckInfo and the snapshot.
        /// </summary>
        public int SelectedDeckIndex { get; private set; }
        /// <summary>
        /// Slot index of the tapped deck card, or -1 when no slot is selected. On the student tab,
        /// indices below AppParameter.MainStudentNum are main slots and the rest are sub slots.
        /// </summary>
        public int SelectCardIndex { get; private set; }

        public DeckQuestInfo DeckInfo { get; private set; }
        /// <summary>
        /// Card tapped in the owned-card list while no deck slot is selected.
        /// </summary>
        public UnitListInfo SelectedCardUnitInfo { get; private set; }
        /// <summary>
        /// Deck slot currently tapped; ResetParam clears its IsSelected flag before dropping the
        /// reference, so the flag and this reference stay in step.
        /// </summary>
        public DeckCardInfo SelectedDeckCardInfo { get; private set; }
        /// <summary>
        /// Student or yokai tab. Changing it switches the list request type and clears any
        /// selection.
        /// </summary>
        public BindableObject<ViewMode> EditViewMode;

        /// <summary>
        /// Deck as last loaded or saved; IsChangeDeck compares DeckInfo against it.
        /// </summary>
        DeckQuestInfo prevDeckInfo;
        /// <summary>
        /// Remove mode toggled from the remove button with no deck slot selected; State checks it
        /// before every other selection.
        /// </summary>
        bool isSelectedRemove = false;

        public DeckEditModel(bool isYokai, int selectedDeckIndex)
            : base(isYokai, CardListRequestType.StudentDeck)
        {
            SelectedDeckIndex = selectedDeckIndex;
            // The snapshot and the working copy are two DeckQuestInfo instances built from the
            // same deck. ChangeDeck later rebuilds only the snapshot.
            prevDeckInfo = new DeckQuestInfo(DeckDM.GetDeck(SelectedDeckIndex));

            DeckInfo = new DeckQuestInfo(DeckDM.GetDeck(SelectedDeckIndex));
            EditViewMode = new BindableObject<ViewMode>(ViewMode.Student);
            EditViewMode.AddHandler(viewMode =>
            {
                // A tab switch changes which card list is requested, and ResetParam drops the
                // selection because a slot or list card from the other tab no longer applies.
                cardListRequestType.Value = viewMode == ViewMode.Student ? CardListRequestType.StudentDeck : CardListRequestType.YokaiDeck;
                ResetParam();
            }, false);

            // Runs last because ResetParam reads DeckInfo and IsViewYokai, which are both set
            // above.
            ResetParam();
        }

        public long SelectedCardId
        {
            get
            {
                // Returns the deck card's id or the list card's id depending on State. It returns
                // 0 when nothing is selected or remove mode is on, and ChangeCard treats id 0 as
                // clearing a slot.
                switch (State)
                {
                    case SelectedState.SelectedDeckCard:
                        return SelectedDeckCardInfo != null ? SelectedDeckCardInfo.CardId : 0;
                    case SelectedState.SelectedListCard:
                        return SelectedCardUnitInfo != null ? SelectedCardUnitInfo.Id : 0;
                    default:
                        return 0;
                }
            }
        }

        public string SelectedDeckCost
        {
            get
            {
                return string.Format(Localize("UI_PARAM_COST_STATUS"), DeckInfo == null ? 0 : DeckInfo.Cost, UserDM.MaxCost);
            }
        }

        public SelectedState State
        {
            get
            {
                // Priority order is remove mode, then deck slot, then list card. For example, if a
                // deck slot and a list card were both set, State reports SelectedDeckCard.
                if (isSelectedRemove)
                {
                    return SelectedState.SelectedRemoveCard;
                }
                else if (SelectedDeckCardInfo != null)
                {
                    return SelectedState.SelectedDeckCard;
                }
                else if (SelectedCardUnitInfo != null)
                {
                    return SelectedState.SelectedListCard;
                }
                else
                {
                    return SelectedState.None;
                }
            }
        }

        public bool IsEnableRemoveButton
        {
            get
            {
                // 通常状態はサブを外せるかのチェック
                if (State == SelectedState.None)
                {
                    // With nothing selected, the button is enabled only if the first sub student
                    // slot holds a card.
                    return !DeckInfo.SubStudents[0].IsEmpty;
                }
                // デッキのユニットをタップ時
                else if (State == SelectedState.SelectedDeckCard)
                {
                    // サブユニットのみの在籍が条件の場合のチェック
                    if (SelectedDeckCardInfo.CardId == DeckInfo.SubStudents[0].CardId
                        && !DeckInfo.SubStudents[1].IsEmpty)
                    {
                        return false;
                    }
                    // Starting cards and empty slots cannot be removed.
                    return !SelectedDeckCardInfo.IsStarting && !SelectedDeckCardInfo.IsEmpty;
                }
                // それ以外は常にOK
                else
                {
                    // A list card is selected or remove mode is on. The button stays enabled so
                    // RemoveDeckCard can toggle remove mode off again.
                    return true;
                }
            }
        }

        public bool IsMainCardSelected
        {
            get
            {
                // Main slots exist only on the student tab. Example: with MainStudentNum 3, slot
                // indices 0 to 2 count as main.
                return State == SelectedState.SelectedDeckCard
                    && !IsViewYokai 
                    && SelectCardIndex <= AppParameter.MainStudentNum - 1;
            }
        }

        public int SelectedStatusPartsIndex
        {
            get
            {
                if (State != SelectedState.SelectedDeckCard || IsViewYokai)
                {
                    return SelectCardIndex;
                }
                // Converts an absolute slot index into an index within its group. Example: with
                // MainStudentNum 3, slot 4 is a sub slot and maps to 1, while slot 1 stays 1.
                return IsMainCardSelected ? SelectCardIndex : SelectCardIndex - AppParameter.MainStudentNum;
            }
        }

        bool IsViewYokai
        {
            get
            {
                // Treated as the student tab until the constructor assigns EditViewMode.
                if (EditViewMode == null)
                {
                    return false;
                }
                return EditViewMode.Value == ViewMode.Yokai;
            }
        }

        public override List<UnitListInfo> GetCardList()
        {
            // Syncs the base class's isYokai flag with the current tab before the request is
            // built.
            UpdateIsYokai(IsViewYokai);
            // Cards already in the deck are excluded from the request. The list is cleared first
            // so that ids from earlier calls do not pile up.
            SelectConditionInfo.ExcludeCardIds.Clear();
            SelectConditionInfo.ExcludeCardIds.AddRange(isYokai ? DeckInfo.GetYokaiIds() : DeckInfo.GetStudentIds());
            // CardListRequestVOを保持する為、カードリストのタイプを保存しておく
            SaveCardListRequest();
            var request = CardDM.GetCardListRequest(cardListRequestType.Value);
            if (isYokai)
            {
                var cards = CardDM.GetYokais(request);
                var cardInfos = new List<UnitListInfo>();
                foreach (MyYokaiCardVO yokaiCard in cards)
                {
                    var isExist = false;
                    var isOverCost = false;
                    var isStarting = false;
                    // メインのカード選択中チェック
                    if (State == SelectedState.SelectedDeckCard)
                    {
                        // 選択中カード以外に既に存在するかどうか
                        isExist = DeckInfo.IsExist(yokaiCard.CardMId, IsViewYokai)
                            && SelectedDeckCardInfo.CardMId != yokaiCard.CardMId;

                        // A nonzero SelectedCardId means the slot's card would be swapped out, so
                        // its cost is subtracted. Example: MaxCost 100, deck cost 90, slot card
                        // 20, candidate 25 gives 95, which is allowed. For an empty slot the check
                        // is 90 plus 25, which gives 115 and is over cost.
                        if (SelectedCardId != 0)
                        {
                            var cost = SelectedDeckCardInfo.statusInfo.Cost;
                            // 選択中のカードのコストを引いたものと新たに選ばれたカードのコストを足したものが
                            // 最大コストを超えている場合は選択不可
                            isOverCost = DeckInfo.MaxCost < (DeckInfo.Cost - cost + yokaiCard.Cost);
                        }
                        else
                        {
                            // 単純に足して最大と比較し超えている場合は選択不可
                            isOverCost = DeckInfo.MaxCost < (DeckInfo.Cost + yokaiCard.Cost);
                        }
                        // A card is marked starting only when it is neither over cost nor already
                        // in the deck.
                        isStarting = isOverCost || isExist ? false : true;
                    }
                    cardInfos.Add(new UnitListInfo(yokaiCard, isOverCost, isExist, isStarting));
                }
                return cardInfos;
            }
            else
            {
                var cards = CardDM.GetStudents(request);
                var cardInfos = new List<UnitListInfo>();

                foreach (MyStudentCardVO studentCard in cards)
                {
                    var isExist = false;
                    var isOverCost = false;
                    var isStarting = false;
                    // メインのカード選択中チェック
                    if (State == SelectedState.SelectedDeckCard)
                    {
                        // 選択中カード以外に既に存在するかどうか
                        isExist = DeckInfo.IsExist(studentCard.CardMId, IsViewYokai)
                            && SelectedDeckCardInfo.CardMId != studentCard.CardMId;

                        if (SelectedCardId != 0)
                        {
                            var cost = SelectedDeckCardInfo.statusInfo.Cost;
                            // 選択中のカードのコストを引いたものと新たに選ばれたカードのコストを足したものが
                            // 最大コストを超えている場合は選択不可
                            isOverCost = DeckInfo.MaxCost < (DeckInfo.Cost - cost + studentCard.Cost);
                        }
                        else
                        {
                            // 単純に足して最大と比較し超えている場合は選択不可
                            isOverCost = DeckInfo.MaxCost < (DeckInfo.Cost + studentCard.Cost);
                        }
                        isStarting = isOverCost || isExist ? false : true;
                    }
                    cardInfos.Add(new UnitListInfo(studentCard, isOverCost, isExist, isStarting));
                }

                return cardInfos;
            }
        }

        /// <summary>
        /// 選択状態をリセットし状態を更新する
        /// </summary>
        public void ResetParam()
        {
            // Clears the slot's highlight flag before the reference is dropped.
            if (SelectedDeckCardInfo != null)
            {
                SelectedDeckCardInfo.IsSelected = false;
                SelectedDeckCardInfo = null;
            }
            SelectedCardUnitInfo = null;
            isSelectedRemove = false;
            // -1 marks that no slot is selected.
            SelectCardIndex = -1;
            // Recomputes the deck slots' valid flags with no selection and remove mode off.
            DeckInfo.UpdateValid(null, null, false, IsViewYokai);
        }

        /// <summary>
        /// デッキを変更する
        /// </summary>
        public void ChangeDeck(Action callback)
        {
            // The snapshot is rebuilt only in DeckDM's completion callback, so IsChangeDeck keeps
            // reporting a change until the save completes.
            DeckDM.Update(DeckInfo.VO, () =>
            {
                prevDeckInfo = new DeckQuestInfo(DeckInfo.VO);
                callback.SafeInvoke();
            });
        }

        public bool IsChangeDeck()
        {
            // 各配列を順に比較し、中身がひとつでも違う場合はデッキ情報が変更されている証
            for (int i = 0; i < prevDeckInfo.Students.Length; i++)
            {
                var prev = prevDeckInfo.Students[i];
                var current = DeckInfo.Students[i];

                if (prev.CardId != current.CardId)
                {
                    return true;
                }
            }
            for (int i = 0; i < prevDeckInfo.Yokais.Length; i++)
            {
                var prev = prevDeckInfo.Yokais[i];
                var current = DeckInfo.Yokais[i];

                if (prev.CardId != current.CardId)
                {
                    return true;
                }
            }
            return false;
        }

        public SelectCardResponse SelectedListCard(List<UnitListInfo> selectedCards)
        {
            // An empty selection clears everything and asks the caller to refresh the list.
            if (selectedCards.Count <= 0)
            {
                // 現在の選択を解除する（閲覧モードに変更する）
                ResetParam();
                return new SelectCardResponse(true, string.Empty);
            }
            // Only the first card in the selection is considered.
            var selectedCardInfo = selectedCards[0];
            // リストのタップ可能/不可
            if (!selectedCardInfo.IsValid)
            {
                return new SelectCardResponse(true, string.Empty);
            }
            // リストのタップ時
            if (State == SelectedState.None || State == SelectedState.SelectedListCard || State == SelectedState.SelectedRemoveCard)
            {
                // 既に該当のカードを選択しているかどうか
                if (SelectedCardId == selectedCardInfo.Id)
                {
                    // 選択が変わっていない場合は閲覧モードへ移行
                    ResetParam();

                    return new SelectCardResponse(true, string.Empty);
                }
                else
                {
                    SelectedCardUnitInfo = selectedCardInfo;
                    isSelectedRemove = false;

                    // Recomputes which deck slots are valid for the chosen list card. The response
                    // asks for no list refresh.
                    DeckInfo.UpdateValid(selectedCardInfo, null, isSelectedRemove, IsViewYokai);

                    return new SelectCardResponse(false, string.Empty);
                }
            }
            // デッキのユニット選択中にリストからユニットを選択した場合
            else
            {
                // A deck slot is selected, so the list card is written into that slot.
                // selectedCards is cleared so the list selection does not linger, and the card's
                // deck-edit voice path is returned.
                var voicePath = ChangeCard(SelectCardIndex, selectedCardInfo.Id);
                selectedCards.Clear();
                return new SelectCardResponse(true, voicePath);
            }
        }

        public SelectCardResponse SelectedDeckCard(DeckCardInfo info)
        {
            // Tapping the selected slot again cancels editing.
            if (SelectCardIndex == info.Index)
            {
                // 編集解除
                ResetParam();
                info.IsSelected = false;
                return new SelectCardResponse(true, string.Empty);
            }
            // デッキのユニット/妖怪をタップ時
            // 空欄から直接変更するのはメイン枠ではサブ枠に被している場合選択できない為
            // 選択出来るかどうかはメイン/サブ/除外のフラグで既にチェックされている
            // よって空欄の場合は選択出来るはずのため空欄から直接変更を可能とする
            if (info.IsValid)
            {
                // Swap: the first call writes the selected card into the tapped slot without
                // resetting, so SelectCardIndex still points at the original slot. The second call
                // writes the tapped card into the original slot and then resets. Example: slot 1
                // holds A and is selected, and slot 3 holds B; the result is slot 3 = A and slot 1
                // = B.
                if (State == SelectedState.SelectedDeckCard)
                {
                    // 元のインデックスから入れ替えるカードをセットし
                    // 入れ替え先のインデックスから元のカードをセットする
                    ChangeCard(info.Index, SelectedCardId, isResetParam: false);
                    ChangeCard(SelectCardIndex, info.CardId);
                    info.IsSelected = false;
                }
                else if (State == SelectedState.None)
                {
                    // With nothing selected, this slot becomes the selection, and the deck's valid
                    // flags are recomputed against it.
                    SelectedDeckCardInfo = info;
                    SelectCardIndex = info.Index;
                    info.IsSelected = true;
                    DeckInfo.UpdateValid(null, SelectedDeckCardInfo, isSelectedRemove, IsViewYokai);
                }
                else
                {
                    // A list card is selected or remove mode is on. In remove mode SelectedCardId
                    // is 0, so the tapped slot is emptied.
                    var voicePath = ChangeCard(info.Index, SelectedCardId);
                    info.IsSelected = false;
                    return new SelectCardResponse(true, voicePath);
                }
            }
            else
            {
                // Slots that are not valid cause no change and no refresh.
                return new SelectCardResponse(false, string.Empty);
            }
            return new SelectCardResponse(true, string.Empty);
        }

        /// <summary>
        /// カードを外す
        /// </summary>
        public void RemoveDeckCard()
        {
            // A selected deck slot is emptied immediately by writing id 0.
            if (State == SelectedState.SelectedDeckCard)
            {
                SelectedDeckCardInfo.IsSelected = false;
                ChangeCard(SelectedDeckCardInfo.Index, 0);
            }
            else
            {
                // The state is captured before ResetParam clears isSelectedRemove. Remove mode
                // then toggles: off if it was on, and on otherwise, which also drops any list-card
                // selection.
                var prevState = State;
                ResetParam();
                // リストからタップ→デッキのユニットを外しボタンをタップ時
                isSelectedRemove = prevState != SelectedState.SelectedRemoveCard;
                DeckInfo.UpdateValid(null, null, isSelectedRemove, IsViewYokai);
            }
        }

        public string[] GetCardAssetBundlePath()
        {
            // The HashSet keeps each non-empty strip card path of the current deck once, across
            // students and yokais.
            var paths = new HashSet<string>();
            foreach (DeckCardInfo studentCard in DeckInfo.Students)
            {
                if (string.IsNullOrEmpty(studentCard.StripCardPath))
                {
                    continue;
                }
                paths.Add(studentCard.StripCardPath);
            }
            foreach (DeckCardInfo yokaiCard in DeckInfo.Yokais)
            {
                if (string.IsNullOrEmpty(yokaiCard.StripCardPath))
                {
                    continue;
                }
                paths.Add(yokaiCard.StripCardPath);
            }
            return paths.ToArray();
        }

        /// <summary>
        /// カードを変更
        /// </summary>
        private string ChangeCard(int fromCardIndex, long toCardId, bool isResetParam = true)
        {
            // Builds a card value object from the id for the current tab. The voice lookup is
            // skipped when Create returns null, in which case voicePath stays empty.
            String voicePath = string.Empty;
            if (EditViewMode.Value == ViewMode.Student)
            {
                var vo = MyStudentCardVO.Create(toCardId);
                DeckInfo.ChangeCard(fromCardIndex, vo);
                if (vo != null)
                {
                    var voiceVO = VoiceDM.GetVoice(vo.CharacterMId, VoiceType.DeckEdit);
                    voicePath = voiceVO != null ? voiceVO.AssetPath : string.Empty;
                }
            }
            else
            {
                var vo = MyYokaiCardVO.Create(toCardId);
                DeckInfo.ChangeCard(fromCardIndex, vo);
                if (vo != null)
                {
                    var voiceVO = VoiceDM.GetVoice(vo.CharacterMId, VoiceType.DeckEdit);
                    voicePath = voiceVO != null ? voiceVO.AssetPath : string.Empty;
                }
            }
            // The swap in SelectedDeckCard passes false so the selection survives until its second
            // call.
            if (isResetParam)
            {
                ResetParam();
            }
            // The valid flags are recomputed even when the reset is skipped.
            DeckInfo.UpdateValid(null, null, false, IsViewYokai);
            return voicePath;
        }

        public enum SelectedState
        {
            None,
            SelectedDeckCard,
            SelectedListCard,
            SelectedRemoveCard,
        }

        public enum ViewMode
        {
            Student,
            Yokai
        }

        /// <summary>
        /// Result of a tap: IsNeedRefreshList tells the caller to rebuild the card list, and
        /// VoicePath is empty when there is no voice to play.
        /// </summary>
        public struct SelectCardResponse
        {
            public bool IsNeedRefreshList;
            public string VoicePath;
            public SelectCardResponse(bool isNeedRefreshList, string voicePath)
            {
                IsNeedRefreshList = isNeedRefreshList;
                VoicePath = voicePath;
            }
        }
    }
}

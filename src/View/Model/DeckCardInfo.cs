/*
 * Wraps one deck slot, student or yokai, for display and works out whether the slot can be chosen
 * in the current edit action. Each constructor copies the card's id, status and asset paths, or
 * leaves the slot empty when the card object is null. The slot keeps a reference to its DeckInfo,
 * so UpdateValid can compare it with the whole deck: the deck's other cards, its total and maximum
 * cost, and the slots next to it. Callers change IsSelected directly and call UpdateValid again
 * whenever the list target, move target or remove mode changes, then read IsValid.
 */
using Product.DM;

namespace Product.View.Model
{
    public class DeckCardInfo
    {
        /// <summary>
        /// Deck this slot belongs to; UpdateValid and CheckValid read its Students array, cost
        /// totals and IsExist lookup.
        /// </summary>
        private readonly DeckInfo MyDeckInfo;

        public DeckCardInfo(MyStudentCardVO vo, DeckInfo myDeckInfo, int index)
        {
            IsSelected = false;
            Index = index;
            MyDeckInfo = myDeckInfo;
            // A slot counts as starting purely by position: each index below
            // AppParameter.MainStudentNum.
            IsStarting = (index < AppParameter.MainStudentNum);
            // Resets IsSameCard and IsCostOver to false and sets an initial IsValid before the
            // card data is read.
            UpdateValid(null, null, false, false);

            // A null card leaves CardId at 0, so IsEmpty is true, and leaves statusInfo null, so
            // CardMId, Level, Rarity and Cost all read 0.
            if (vo == null)
            {
                AssetPath      = string.Empty;
                StripCardPath  = string.Empty;
                return;
            }

            CardId         = vo.Id;
            IsEvolution    = vo.IsEvolution;
            statusInfo     = new CardStatusInfo(vo as StudentCardVO);
            // For a student the list image and the strip image are the same path.
            AssetPath      = PathUtil.GetStripCardPath(vo as StudentCardVO);
            StripCardPath  = AssetPath;
        }

        public DeckCardInfo(MyYokaiCardVO vo, DeckInfo myDeckInfo, int index)
        {
            IsSelected = false;
            Index = index;
            MyDeckInfo = myDeckInfo;
            UpdateValid(null, null, false, true);

            if (vo == null)
            {
                AssetPath     = string.Empty;
                StripCardPath = string.Empty;
                return;
            }

            CardId          = vo.Id;
            IsEvolution     = vo.IsEvolution;
            statusInfo      = new CardStatusInfo(vo as YokaiCardVO);
            // A yokai uses a separate thumbnail for AssetPath and keeps the strip image in
            // StripCardPath.
            AssetPath       = PathUtil.GetCardThumbPath(vo as YokaiCardVO);
            StripCardPath   = PathUtil.GetStripCardPath(vo as YokaiCardVO);
        }

        public string AssetPath
        {
            get;
            protected set;
        }

        public string StripCardPath
        {
            get;
            protected set;
        }

        public CardStatusInfo statusInfo
        {
            get;
            private set;
        }

        public long CardId
        {
            get;
            private set;
        }

        public int CardMId
        {
            get { return (statusInfo == null) ? 0 : statusInfo.CardMId; }
        }

        public int Level
        {
            get { return (statusInfo == null) ? 0 : statusInfo.Lv; }
        }

        public int Rarity
        {
            get { return (statusInfo == null) ? 0 : statusInfo.Rarity; }
        }

        public int Cost
        {
            get { return (statusInfo == null) ? 0 : statusInfo.Cost; }
        }

        public bool IsEmpty
        {
            get { return (CardId == 0); }
        }

        public bool IsSelected
        {
            get;
            set;
        }

        public bool IsSameCard
        {
            get;
            private set;
        }

        public bool IsCostOver
        {
            get;
            private set;
        }

        public bool IsValid
        {
            get;
            private set;
        }

        public bool IsStarting
        {
            get;
            private set;
        }

        public bool IsEvolution
        {
            get;
            private set;
        }

        public int Index
        {
            get;
            private set;
        }

        /// <summary>
        /// With no list target both conflict flags are cleared; otherwise they are worked out
        /// against the deck before IsValid is recalculated from them.
        /// </summary>
        public void UpdateValid(UnitListInfo targetListInfo, DeckCardInfo targetDeckCardInfo, bool isSelectedRemoveButton, bool isViewYokai)
        {
            if (targetListInfo == null)
            {
                IsSameCard = false;
                IsCostOver = false;
            }
            else
            {
                // True when the target is a different card whose CardMId is already in the deck;
                // offering the slot's own CardMId again never counts as a duplicate.
                IsSameCard = ((CardMId != targetListInfo.CardMId) && MyDeckInfo.IsExist(targetListInfo.CardMId, isViewYokai));
                // Cost after swapping: deck cost minus this slot's cost plus the target's. For
                // example MaxCost 50, deck cost 45, slot cost 10, target cost 12 gives 47, which
                // is not over; a target of 16 gives 51, which is.
                IsCostOver = (MyDeckInfo.MaxCost < ((MyDeckInfo.Cost - Cost) + targetListInfo.Cost));
            }

            IsValid = CheckValid(targetDeckCardInfo,isSelectedRemoveButton, isViewYokai);
        }

        /// <summary>
        /// Checks run in order, and the first failing rule returns false. A duplicate or cost
        /// overrun rejects in every mode; then come the remove-mode rules, then the move-mode
        /// rules, and finally the rule about gaps among students.
        /// </summary>
        private bool CheckValid(DeckCardInfo targetDeckCardInfo, bool isSelectedRemoveButton, bool isViewYokai)
        {
            if (IsSameCard || IsCostOver)
            {
                return false;
            }
            if (isSelectedRemoveButton)//削除ボタン押下中
            {
                if (IsStarting || IsEmpty)//先発か空の場合は無効
                {
                    return false;
                }
                // In student view only the last filled slot can be removed: a slot is rejected
                // when the slot after it exists and holds a card.
                if( !isViewYokai && //妖怪表示中は無効にしない
                    MyDeckInfo.Students.Length > (Index + 1) &&
                    ! MyDeckInfo.Students[Index + 1].IsEmpty )
                {
                    return false;
                }
            }
            if (targetDeckCardInfo != null)
            {
                // An empty slot is valid as a move destination only when the move source is not a
                // starting slot and is this same index.
                if (IsEmpty)//空欄を移動対象にする場合
                {
                    if (targetDeckCardInfo.IsStarting)//先発選択時は無効
                    {
                        return false;
                    }
                    if (targetDeckCardInfo.Index != Index)
                    {
                        return false;
                    }
                }
                else if (targetDeckCardInfo.IsEmpty)//編成対象が空きの場合
                {
                    return false;
                }
            }
            // Only the first empty student slot is offered. With students [A, B, empty, empty],
            // index 2 passes because index 1 holds B, while index 3 fails because index 2 is
            // empty.
            if( IsEmpty && !isViewYokai && Index > 0 &&
                MyDeckInfo.Students[Index -1].IsEmpty)//先発があいてる状況で空の場合
            {
                return false;
            }
            return true;
        }
    }
}

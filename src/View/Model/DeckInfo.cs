/*
 * Wraps a DeckVO for the deck screen. Name, cost, stats and flags read straight through to the VO.
 * Each student and yokai slot gets a DeckCardInfo that knows this deck and its slot index.
 * ChangeCard changes the VO first and then replaces the wrapper at the same slot, so the VO and
 * the arrays stay in step. UpdateValid and the id getters work over one side of the deck at a
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// デッキ情報.
    /// </summary>
    public class DeckInfo
    {
        /// <summary>
        /// デッキ情報.
        /// </summary>
        public DeckInfo(DeckVO vo)
        {
            VO = vo;
            // Taken once when the deck is built. Later changes in UserDM are not reflected.
            MaxCost = UserDM.MaxCost;
            Students = new DeckCardInfo[VO.Students.Count];
            for (int i = 0; i < VO.Students.Count; i++)
            {
                // The slot index is passed along so each card wrapper knows its position in the
                // deck.
                Students[i] = new DeckCardInfo(VO.Students[i], this, i);
            }

            Yokais = new DeckCardInfo[VO.Yokais.Count];
            for (int i = 0; i < VO.Yokais.Count; i++)
            {
                Yokais[i] = new DeckCardInfo(VO.Yokais[i], this, i);
            }
        }

        /// <summary>
        /// 名前.
        /// </summary>
        public string Name
        {
            get
            {
                return VO.Name;
            }
        }

        /// <summary>
        /// コスト.
        /// </summary>
        public int Cost
        {
            get
            {
                return VO.Cost;
            }
        }

        /// <summary>
        /// ボックス内インデックス.
        /// </summary>
        public int Index
        {
            get { return VO.Index; }
        }

        /// <summary>
        /// メインデッキかどうか.
        /// </summary>
        public bool IsMainDeck
        {
            get { return VO.IsMainDeck; }
        }

        /// <summary>
        /// デッキとして有効かどうか.
        /// </summary>
        public bool IsEnable
        {
            get { return VO.IsEnable; }
        }

        /// <summary>
        /// Offence.
        /// </summary>
        public int Offence
        {
            get { return VO.Offense; }
        }

        /// <summary>
        /// Defence.
        /// </summary>
        public int Defence
        {
            get { return VO.Defence; }
        }

        /// <summary>
        /// 学生.
        /// </summary>
        public DeckCardInfo[] Students { get; private set; }

        /// <summary>
        /// 妖怪.
        /// </summary>
        public DeckCardInfo[] Yokais { get; private set; }

        /// <summary>
        /// デッキver.o.
        /// </summary>
        public DeckVO VO { get; protected set; }

        /// <summary>
        /// MAXのコスト.
        /// </summary>
        public int MaxCost { get; private set; }

        /// <summary>
        /// カードの変更.
        /// </summary>
        public void ChangeCard(int fromIndex, MyStudentCardVO to)
        {
            // The VO is changed first, then a new wrapper replaces the old one at the same index.
            // fromIndex must be inside Students, or the array write throws.
            VO.Change(fromIndex, to);
            Students[fromIndex] = new DeckCardInfo(to, this, fromIndex);
        }


        /// <summary>
        /// カードの変更.
        /// </summary>
        public void ChangeCard(int fromIndex, MyYokaiCardVO to)
        {
            // The yokai overload follows the same order and works on the Yokais array.
            VO.Change(fromIndex, to);
            Yokais[fromIndex] = new DeckCardInfo(to, this, fromIndex);
        }

        /// <summary>
        /// 指定カードが組み込まれているかどうか.
        /// </summary>
        public bool IsExist(int cardMId, bool isTargetYokai)
        {
            // Matches by card master id, so any copy of that card in the chosen side counts. An
            // empty side returns false.
            return isTargetYokai
                   ? Yokais.Any((c) => c.CardMId == cardMId)
                   : Students.Any((c) => c.CardMId == cardMId);
        }

        /// <summary>
        /// 外したためのValidの更新なので、妖怪は学生、学生は妖怪に作用するものの、自信には作用しない.
        /// すべてのデッキカードに対し、ValidState更新.
        /// </summary>
        public void UpdateValid(UnitListInfo targetListCardInfo, DeckCardInfo targetDeckCardInfo, bool isSelectedRemoveButton, bool isYokai)
        {
            // Only the side chosen by isYokai is updated. Every card on that side gets the same
            // target list card, deck card and remove-button flag.
            if (isYokai)
            {
                Yokais.ForEach(
                    (y) =>
                    {
                        y.UpdateValid(targetListCardInfo, targetDeckCardInfo, isSelectedRemoveButton, true);
                    });
            }
            else
            {
                Students.ForEach((s) => { s.UpdateValid(targetListCardInfo, targetDeckCardInfo, isSelectedRemoveButton, false); });
            }
        }

        /// <summary>
        /// カードに紐づく学生一覧取得.
        /// </summary>
        /// <returns>学生一覧</returns>
        public List<long> GetStudentIds()
        {
            List<long> ids = new List<long>();
            Students.ForEach(
                (y) =>
                {
                    // Empty student slots are left out, so the list can be shorter than Students.
                    if (!y.IsEmpty)
                    {
                        ids.Add(y.CardId);
                    }
                });
            return ids;
        }

        /// <summary>
        /// カードに紐づく妖怪一覧取得.
        /// </summary>
        public List<long> GetYokaiIds()
        {
            List<long> ids = new List<long>();
            Yokais.ForEach(
                (y) =>
                {
                    // Each yokai slot adds its CardId without an empty check, so the list always
                    // has one entry per slot.
                    ids.Add(y.CardId);
                });
            return ids;
        }
    }
}

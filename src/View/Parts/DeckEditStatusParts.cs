/*
 * Drives the deck-edit status panel, which shows either the student strips or the yokai strips,
 * never both at once, along with offence, defence and cost text and selection frames. Initialize
 * stores the card-selected callback, and every Setup call hands it to each strip, so Initialize
 * should run before SetupStudents or SetupYokais. A slot whose deck list is empty gets a null
 * card, which the strip shows as blank and grayed. UpdateFrame moves a highlight frame onto a
 * strip chosen by index and group.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    public class DeckEditStatusParts : MonoBehaviour
    {
        [SerializeField]
        private GameObject studentsRoot;
        [SerializeField]
        private GameObject yokaisRoot;
        [SerializeField]
        private DeckEditStripParts[] mainStudents;
        [SerializeField]
        private DeckEditStripParts[] subStudents;
        [SerializeField]
        private DeckEditStripParts[] yokais;
        [SerializeField]
        private BasicText offenceText;
        [SerializeField]
        private BasicText defenceText;
        [SerializeField]
        private BasicText costText;
        [SerializeField]
        private GameObject selectedFrameMain;
        [SerializeField]
        private GameObject selectedFrameSub;
        [SerializeField]
        private GameObject selectedFrameYokai;

        /// <summary>
        /// Null until Initialize runs, then passed on unchanged to every strip.
        /// </summary>
        private Action<DeckCardInfo> onSelectedCard;

        public void Initialize(Action<DeckCardInfo> onSelectedCard)
        {
            this.onSelectedCard = onSelectedCard;
        }
        
        /// <summary>
        /// The selected state is passed to each strip, which uses it to decide which badges and
        /// switch frames to show.
        /// </summary>
        public void SetupStudents(DeckQuestInfo deckInfo, DeckEditModel.SelectedState selectedState)
        {
            studentsRoot.SetActive(true);
            yokaisRoot.SetActive(false);
            
            for (int i = 0; i < mainStudents.Length; i++)
            {
                // 配列の内容数はあらかじめわかっているが、実際の存在数は不明なので空文字を入れておく
                if (deckInfo.MainStudents.Length == 0)
                {
                    mainStudents[i].Setup(null, selectedState, onSelectedCard);
                    continue;
                }

                DeckCardInfo card = deckInfo.MainStudents[i];
                mainStudents[i].Setup(card, selectedState, onSelectedCard);
            }
            for (int i = 0; i < subStudents.Length; i++)
            {
                // 配列の内容数はあらかじめわかっているが、実際の存在数は不明なので空文字を入れておく
                if (deckInfo.SubStudents.Length == 0)
                {
                    subStudents[i].Setup(null, selectedState, onSelectedCard);
                    continue;
                }

                DeckCardInfo card = deckInfo.SubStudents[i];
                subStudents[i].Setup(card, selectedState, onSelectedCard);
            }
        }

        public void SetupYokais(DeckQuestInfo deckInfo, DeckEditModel.SelectedState selectedState)
        {
            yokaisRoot.SetActive(true);
            studentsRoot.SetActive(false);
            for (int i = 0; i < yokais.Length; i++)
            {
                // 配列の内容数はあらかじめわかっているが、実際の存在数は不明なので空文字を入れておく
                if (deckInfo.Yokais.Length == 0)
                {
                    yokais[i].Setup(null, selectedState, onSelectedCard, false);
                    continue;
                }

                DeckCardInfo card = deckInfo.Yokais[i];
                // The false argument sets up the strip as a non-student card.
                yokais[i].Setup(card, selectedState, onSelectedCard, false);
            }
        }

        /// <summary>
        /// Offence and defence are read from the deck on each call, so call this after any change
        /// to the deck's cards.
        /// </summary>
        public void UpdateParams(DeckQuestInfo deckInfo, string deckCost)
        {
            offenceText.text = deckInfo.Offence.ToString();
            defenceText.text = deckInfo.Defence.ToString();
            // costは文字色が変わる可能性があるので、別途設定しに来る
            costText.text = deckCost;
        }

        /// <summary>
        /// An index of -1 hides every frame. For yokai, only the yokai frame is turned on and
        /// moved, and the student frames keep their state; otherwise exactly one of the main and
        /// sub frames is shown. For example, UpdateFrame(1, false, false) turns on the sub frame,
        /// places it on subStudents[1] and hides the main frame.
        /// </summary>
        public void UpdateFrame(int index, bool isYokai, bool isSelectedMainStudent)
        {
            // 何も選択されていない場合はどちらのフレームもオフにして終了
            if (index == -1)
            {
                selectedFrameMain.SetActive(false);
                selectedFrameSub.SetActive(false);
                selectedFrameYokai.SetActive(false);
                return;
            }

            if (isYokai)
            {
                selectedFrameYokai.SetActive(true);
                selectedFrameYokai.transform.position = yokais[index].transform.position;
                return;
            }
            
            selectedFrameMain.SetActive(isSelectedMainStudent);
            selectedFrameSub.SetActive(!isSelectedMainStudent);
            if (isSelectedMainStudent)
            {
                selectedFrameMain.transform.position = mainStudents[index].transform.position;
                return;
            }
            selectedFrameSub.transform.position = subStudents[index].transform.position;
        }
    }
}

/*
 * Shows help or FAQ entries in a popup list of fixed-size cells. Show creates the popup, sets a
 * provider that builds a cell per HelpInfo on demand and sets the title. It then opens the popup,
 * and the list is filled one frame-end later. Cells are fetched under the current screen's cache
 * key and handed back to the recycle pool when the list releases them.
 */
using System.Collections;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    public class HelpListParts : BasePopupParts
    {
        [SerializeField] private BasicText titleText;
        [SerializeField] private BasicFixedSizeList helpList;
        [SerializeField] private BasicButton closeButton;

        // The editor wired the close button to Close.
        void Awake() { closeButton.ClickHandler.AddListener(Close); }
        
        private class CellProvider : ICellProvider
        {       
            private readonly IList<HelpInfo> helpList;

            /// <summary>
            /// Every cell gets the same 500×62 slot, whatever its content.
            /// </summary>
            private readonly Vector2 size = new Vector2(500, 62);
            
            public CellProvider(IList<HelpInfo> helpList)
            {
                this.helpList = helpList;
            }

            public int Len => this.helpList.Count;
            public Vector2 Size => this.size;
            
            public RectTransform GetCell(int index)
            {
                // Indexes outside 0..Len-1 yield null instead of a cell. For example, with 3
                // entries, index 3 returns null.
                if (index < 0 || this.Len <= index)
                {
                    return null;
                }

                // Fetches a cell object under the current screen's cache key. ReturnCell later
                // hands it to the recycle pool.
                var cachedObjet = ResourceManager.GetSync<GameObject>("Parts/Help/HelpListCellParts", ScreenManager.CurrentScreen.CacheKey);
                var cell = cachedObjet.GetComponent<HelpListCellParts>();
                cell.ResetView(this.helpList[index]);

                return cell.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
            
        }

        /// <summary>
        /// isFaq only changes the title key. The list content is whatever is passed in.
        /// </summary>
        public static void Show(IList<HelpInfo> helpInfoList, bool isFaq = false)
        {
            var parts = ScreenManager.AddParts<HelpListParts>(
                                                              ScreenRoot.Popup,
                                                              "Parts/Help/HelpListParts",
                                                              ScreenManager.CurrentScreen.CacheKey
                                                             );
            parts.Initialize(helpInfoList);

            // The text is cleared before the dictionary key is set, so the title is drawn from the
            // key.
            parts.titleText.ClearText();
            parts.titleText.DicKey = isFaq ? "UI_TITLE_FAQ" : "UI_TITLE_HELP";
            
            parts.backgroundAlpha = 0.5f;
            parts.Open();
        }
        
        private void Initialize(IList<HelpInfo> helpInfoList)
        {
            this.helpList.Provider = new CellProvider(helpInfoList);
            this.StartCoroutine(this.PopulateList());
        }

        /// <summary>
        /// リスト要素で詰める
        /// </summary>
        private IEnumerator PopulateList()
        {
            // Populating is held until the end of the frame, after the popup has been laid out.
            yield return new WaitForEndOfFrame();
            this.helpList.Populate(0);
        }
    }
}

/*
 * Shows a popup that lists profile tags in a scrolling list, where tapping a cell reports that tag
 * through a callback, and closes by OK or by cancel. Show loads the popup and lets Initialize set
 * up the cell provider and a list fill delayed by one frame. It then stores three callbacks, and
 * OnClosed later picks between them using the isClickOk flag that OnClickOk sets. On cancel, the
 * tag that was selected when the popup opened is sent back through the cell callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    public class MenuProfileTagListParts : BasePopupParts
    {
        [SerializeField]
        private BasicFixedSizeList tagList;

        [SerializeField]
        private BasicButton okButton;

        // The editor wired the OK button to OnClickOk.
        void Awake() { okButton.ClickHandler.AddListener(OnClickOk); }

        private Action onCancel;
        private Action onClickOk;
        private Action onClosed;

        /// <summary>
        /// 閉じ時OKフラグ(onCancelを切り替えるために使用)
        /// </summary>
        private bool isClickOk;

        public static void Show(
            IList<MenuUserProfileTagSelectableInfo> tags
            , Action<MenuUserProfileTagSelectableInfo> onClickCell
            , Action onClickOk
            , Action onClosed)
        {
            var parts = ScreenManager.AddParts<MenuProfileTagListParts>(
                ScreenRoot.Popup
                , "Parts/Menu/MenuProfileTagListParts"
                , ScreenManager.CurrentScreen.CacheKey);

            parts.Initialize(tags, onClickCell);
            // This is captured before any cell is tapped, so a cancel can send the original choice
            // back through onClickCell; if no tag is selected it is null, and null is what gets
            // sent.
            var currentSelected = tags.FirstOrDefault(c => c.IsSelected);
            parts.onCancel = () =>
            {
                onClickCell.SafeInvoke(currentSelected);
            };
            parts.onClickOk = onClickOk;
            parts.onClosed = onClosed;
            parts.backgroundAlpha = 0.5f;
            parts.Open();
        }

        public void OnClickOk()
        {
            isClickOk = true;
            Close();
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Either the cancel or the OK callback runs, never both, and onClosed runs after
            // whichever one did; base.OnClosed finishes before any of them.
            if (!isClickOk)
            {
                this.onCancel.SafeInvoke();
            }
            else
            {
                this.onClickOk.SafeInvoke();
            }
            this.onClosed.SafeInvoke();
        }

        private void Initialize(IList<MenuUserProfileTagSelectableInfo> tags, Action<MenuUserProfileTagSelectableInfo> onClickCell)
        {
            // Each showing counts as a cancel until OnClickOk sets the flag.
            this.isClickOk = false;
            this.tagList.Provider = new CellProvider(tags, onClickCell);
            StartCoroutine(PopulateList());
        }

        private IEnumerator PopulateList()
        {
            // Waits one frame before filling the list, then starts at the first tag and sets the
            // vertical normalized position to 1, the top end in ScrollRect terms.
            yield return null;

            this.tagList.Populate(0);
            this.tagList.verticalNormalizedPosition = 1f;
        }

        private class CellProvider : ICellProvider
        {
            private readonly IList<MenuUserProfileTagSelectableInfo> tags;
            private readonly Action<MenuUserProfileTagSelectableInfo> onClickCell;

            /// <summary>
            /// Every tag cell is 544 by 104, the fixed size the list reads through Size.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(544, 104);

            public CellProvider(IList<MenuUserProfileTagSelectableInfo> tags
                , Action<MenuUserProfileTagSelectableInfo> onClickCell)
            {
                this.tags = tags;
                this.onClickCell = onClickCell;
            }

            public int Len
            {
                get { return this.tags.Count; }
            }

            public Vector2 Size
            {
                get { return CellSize; }
            }

            public RectTransform GetCell(int index)
            {
                // 不正なインデックスの場合はnullを返却
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                var tag = tags[index];

                // Entries flagged IsNotSetInfo use a separate prefab from ordinary tags; both are
                // loaded under the current screen's cache key and must carry a
                // MenuProfileTagListCellBaseParts component.
                var path = tag.IsNotSetInfo
                    ? "Parts/Menu/MenuProfileTagNotSetParts"
                    : "Parts/Menu/MenuProfileTagListCellParts";

                var cellGo = ResourceManager.GetSync<GameObject>(path, ScreenManager.CurrentScreen.CacheKey);
                var cell = cellGo.GetComponent<MenuProfileTagListCellBaseParts>();
                cell.Setup(tag, this.onClickCell);
                return cell.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                // Clears the cell's setup before putting it in the recycle pool for later use.
                cell.GetComponent<MenuProfileTagListCellBaseParts>().Clear();
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}

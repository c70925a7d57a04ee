/*
 * Popup listing the available tutorials as buttons. Show adds it under the popup root, sets the
 * background opacity, gives the list a provider over the tutorial infos and opens it. A coroutine
 * fills the list one frame later, and closing the popup clears the list. Each cell is loaded as a
 * SupportEasyTutorialButtonParts set up with one tutorial, and clicking it opens that tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    public class SupportEasyTutorialParts : BasePopupParts
    {
        [SerializeField]
        private BasicFixedSizeList tutorialButtonList;

        [SerializeField]
        private BasicButton closeButton;

        // The editor wired the close button to Close.
        void Awake() { closeButton.ClickHandler.AddListener(Close); }

        public static void Show(SupportEasyTutorialInfo[] infos)
        {
            var parts = ScreenManager.AddParts<SupportEasyTutorialParts>(
                ScreenRoot.Popup,
                "Parts/Support/SupportEasyTutorialParts",
                ScreenManager.CurrentScreen.CacheKey,
                0
            );

            parts.backgroundAlpha = 0.5f;
            parts.Setup(infos);
            parts.Open();
        }

        protected override void OnClosed()
        {
            // The base close runs first, then the list is cleared.
            base.OnClosed();
            tutorialButtonList.Clear();
        }

        private void Setup(SupportEasyTutorialInfo[] infos)
        {
            tutorialButtonList.Provider = new CellProvider(infos);
            StartCoroutine(PopulateList());
        }

        // リストを描画する処理
        private IEnumerator PopulateList()
        {
            // Waits one frame before populating from index 0.
            yield return null;

            tutorialButtonList.Populate(0);
        }

        private class CellProvider : ICellProvider
        {
            /// <summary>
            /// Fixed size reported for every cell.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(502, 62);

            private readonly IList<SupportEasyTutorialInfo> infos;

            public CellProvider(SupportEasyTutorialInfo[] infos)
            {
                // Keeps a reference to the caller's array; assigning it to the IList field does
                // not copy it.
                this.infos = infos;
            }

            public int Len { get { return infos.Count; } }

            public Vector2 Size { get { return CellSize; } }

            public RectTransform GetCell(int index)
            {
                // Out-of-range indices return null, so only 0 to Len - 1 produce a cell.
                if (index < 0 || Len <= index) { return null; }

                // A cell instance is loaded for each request and set up with the tutorial at that
                // index.
                var cell = ResourceManager.GetSync<GameObject>("Parts/Support/SupportEasyTutorialButtonParts", ScreenManager.CurrentScreen.CacheKey);
                var parts = cell.GetComponent<SupportEasyTutorialButtonParts>();
                parts.Setup(infos[index]);

                return parts.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}

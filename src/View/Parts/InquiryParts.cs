/*
 * Shows the support inquiry screen. Initialize stores the inquiry info and gives the fixed-size
 * list a provider that holds one cell with the attention text. It then starts a coroutine that
 * clears the list, waits for the end of the frame and populates it from index 0. Each of the five
 * report buttons opens the matching URL from the stored info through Application.OpenURL, so
 * Initialize has to run before any button is used.
 */
using System.Collections;

using UnityEngine;

using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    public class InquiryParts : MonoBehaviour
    {
        [SerializeField]
        private BasicFixedSizeList attentionTextView;

        [SerializeField]
        private BasicButton bugReport, demandReport, chargeReport, dataRecoverReport, otherReport;

        // The editor wired each inquiry kind's button to its OnClick handler.
        void Awake()
        {
            bugReport.ClickHandler.AddListener(OnClickBugReport); demandReport.ClickHandler.AddListener(OnClickDemandReport); chargeReport.ClickHandler.AddListener(OnClickChargeReport);
            dataRecoverReport.ClickHandler.AddListener(OnClickDataRecoverReport); otherReport.ClickHandler.AddListener(OnClickOtherReport);
        }

        /// <summary>
        /// Source of every report URL; set only by Initialize.
        /// </summary>
        private InquiryInfo info;

        // 初期化
        public void Initialize(InquiryInfo info)
        {
            this.info = info;

            // セルプロバイダを作って登録しておきましょう
            attentionTextView.Provider = new CellProvider(info.AttentionText);
            StartCoroutine(PopulateList());
        }

        public void OnClickBugReport()
        {
            Application.OpenURL(info.BugReportUrl);
        }

        public void OnClickDemandReport()
        {
            Application.OpenURL(info.DemandReportUrl);
        }

        public void OnClickChargeReport()
        {
            Application.OpenURL(info.ChargeReportUrl);
        }

        public void OnClickDataRecoverReport()
        {
            Application.OpenURL(info.DataRecoveryReportUrl);
        }

        public void OnClickOtherReport()
        {
            Application.OpenURL(info.OtherReportUrl);
        }

        // リストを描画する処理
        private IEnumerator PopulateList()
        {
            // セルの数によって画面位置が変更されることを阻止するため
            attentionTextView.Clear();

            // Populate runs at the end of the frame, after the Clear above.
            yield return new WaitForEndOfFrame();

            attentionTextView.Populate(0);
        }

        /// <summary>
        /// Provider for a list of exactly one cell. The text cell is loaded and sized in the
        /// constructor, and the same transform is handed out for index 0.
        /// </summary>
        private class CellProvider : ICellProvider
        {
            private readonly Vector2 size;
            private readonly RectTransform cellTransform;

            public CellProvider(string attentionText)
            {
                var cell = ResourceManager.GetSync<GameObject>("Parts/Support/InquiryAttentionParts", ScreenManager.CurrentScreen.CacheKey);
                var textComp = cell.GetComponent<BasicText>();
                textComp.text = attentionText;


                cellTransform = textComp.rectTransform;
                // Width is fixed at 400 and height comes from the text's preferred height, so
                // longer text gives a taller cell; Size reports this same value.
                cellTransform.sizeDelta = new Vector2(400, textComp.preferredHeight);
                size = cellTransform.sizeDelta;
            }

            public int Len { get { return 1; } }

            public Vector2 Size { get { return size; } }

            public RectTransform GetCell(int index)
            {
                // Any index other than 0 gets null.
                if (index < 0 || Len <= index) { return null; }

                // Reactivated on every request and returned as the same instance each time.
                cellTransform.gameObject.SetActive(true);
                return cellTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                // Returned cells go back to the resource recycle pool.
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}

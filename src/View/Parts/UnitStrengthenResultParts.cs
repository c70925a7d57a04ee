/*
 * Fills the status section of a strengthen result popup. Each Initialize overload, one per result
 * kind, sets the status area height, shows or hides the alert line and writes the result's status
 * diffs into the serialized rows. Rows beyond the number of diffs are hidden. Only the skill
 * result can show the alert, and only when no level went up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class UnitStrengthenResultParts : MonoBehaviour
    {

        public void Initialize(UnitStrengthenResultInfo info)
        {
            // 140 when the result unit is a yokai, otherwise 170; the limit-break overload uses
            // 110 and the skill overload 170.
            this.SetStatusAreaHeight(info.ResultUnitInfo.IsYokai ? 140 : 170);
            this.alertText.gameObject.SetActive(false);
            SetDiffParams(info.StatusDiff);
        }

        public void Initialize(UnitLimitBreakResultInfo info)
        {
            this.SetStatusAreaHeight(110);
            this.alertText.gameObject.SetActive(false);
            SetDiffParams(info.StatusDiff);
        }

        public void Initialize(UnitSkillStrengthenResultInfo info)
        {
            this.SetStatusAreaHeight(170);
            SetDiffParams(info.StatusDiff);

            // The alert is visible only when nothing leveled up, and its text is then cleared and
            // set from the dictionary key.
            this.alertText.gameObject.SetActive(info.IsNothingLvUp);
            if (info.IsNothingLvUp)
            {
                this.alertText.ClearText();
                this.alertText.DicKey = "UI_DES_NOTHING_HAPPENS";
            }
        }

        protected void SetDiffParams(List<UnitStrengthenStatusDiffInfo> diffs)
        {
            int len = diffs.Count;
            // Example: 3 diffs and 5 rows show rows 0 to 2 and hide rows 3 and 4; diffs beyond the
            // number of rows are not shown.
            for (int i = 0; i < this.statusParams.Length; i++)
            {
                bool isActive = i < len;

                this.statusParams[i].Root.SetActive(isActive);
                if (!isActive)
                    continue;

                SetParam(i, diffs[i]);
            }
        }

        protected void SetStatusAreaHeight(float statusAreaHeight)
        {
            RectTransform selfRectTransform = this.transform as RectTransform;

            // ＊注＊ この高さの調整は
            // プラスの値なら上に伸ばす
            // マイナスの値なら下に伸ばす
            // となっている。
            Vector2 offsetMin = selfRectTransform.offsetMin;
            // Zeroing both vertical offsets pins this rect's top and bottom edges to its anchors
            // before the status area height is set.
            offsetMin.y = 0;
            selfRectTransform.offsetMin = offsetMin;

            Vector2 offsetMax = selfRectTransform.offsetMax;
            offsetMax.y = 0;
            selfRectTransform.offsetMax = offsetMax;

            Vector2 sizeDelta = this.statusArea.sizeDelta;
            // Only the status area's height changes; its width is kept.
            sizeDelta.y = statusAreaHeight;
            this.statusArea.sizeDelta = sizeDelta;
        }

        #region Private Methods
        private void SetParam(int index, UnitStrengthenStatusDiffInfo diffInfo)
        {
            this.statusParams[index].Label.text = diffInfo.ParamName;
            this.statusParams[index].Value.text = diffInfo.ParamValue;

            // ParamValue の長さによって Diff の位置が変動するように制御
            float tmpPreferredWidth = this.statusParams[index].Value.preferredWidth;
            Vector2 tmpSizeDelta = this.statusParams[index].Value.rectTransform.sizeDelta;
            tmpSizeDelta.x = tmpPreferredWidth;
            this.statusParams[index].Value.rectTransform.sizeDelta = tmpSizeDelta;

            // Example: sign "+" and value 12 show "(+12)", in red when ExistDiff is set and black
            // otherwise.
            this.statusParams[index].Diff.gameObject.SetActive(diffInfo.IsShowDiff);
            if (diffInfo.IsShowDiff)
            {
                this.statusParams[index].Diff.text = string.Format("({0}{1})", diffInfo.DiffSign, diffInfo.DiffValue);
                this.statusParams[index].Diff.ColorType = diffInfo.ExistDiff ? FontColorType.Red : FontColorType.Black;
            }
        }
        #endregion

        #region Private types
        /// <summary>
        /// Serializable so each row's objects can be assigned in the inspector.
        /// </summary>
        [Serializable]
        public struct StatusParam
        {
            public GameObject Root;
            public BasicText Label;
            public BasicText Value;
            public BasicText Diff;
        }
        #endregion

        #region Private fields
        [SerializeField]
        private RectTransform statusArea;
        [SerializeField]
        protected StatusParam[] statusParams;
        [SerializeField]
        private BasicText alertText;
        #endregion
    }
}

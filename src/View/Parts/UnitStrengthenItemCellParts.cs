/*
 * Renders one row of the item-strengthen list: the item's thumbnail, name and amount, plus a use
 * button grayed according to the selected base card. ResetView must run before a tap does anything
 * useful, because it stores the level-max flag, skill flag and character type name that OnClickUse
 * reads. It also wraps the caller's callback so the callback receives both the item and this cell.
 * SetStrengthenAnimation adds a fade-and-scale of a second copy of the thumbnail to a timeline
 * that the caller owns and plays.
 */
using UnityEngine;
using System;
using Product.DM;
using Product.View.Model;
using Product.UI.Exclusive;
using UnityEngine.UI;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class UnitStrengthenItemCellParts : MonoBehaviour
    {
        public RectTransform CachedRectTransform
        {
            // The cast result is cached lazily; if the transform is not a RectTransform the cast
            // yields null and is retried on the next access.
            get { return cachedRectTransform ?? (cachedRectTransform = this.transform as RectTransform); }
        }

        public void ResetView(StrengthenBaseCardInfo baseCard, UnitStrengthenItemInfo info, Action<UnitStrengthenItemInfo, UnitStrengthenItemCellParts> onClickUse)
        {
            this.effectThumbnail.gameObject.SetActive(false);
            // Both images get the same sprite so the effect copy overlays the thumbnail exactly;
            // the effect copy stays hidden until SetStrengthenAnimation shows it.
            this.effectThumbnail.sprite = this.thumbnail.sprite = ResourceManager.GetSync<Sprite>(info.AssetPath, ScreenManager.CurrentScreen.CacheKey);

            this.itemName.text = info.Name;
            this.itemAmount.text = info.AmountText;

            // 使用不可判定
            isSkill = info.IsSkill;
            // With no base card the row is gray; with a base card, a skill item is gray only when
            // the card has no skills of the matching kind (quest or GvG), and a non-skill item is
            // not grayed here.
            bool isGray = baseCard == null;
            if (baseCard != null && info.IsSkill)
            {
                bool hasSkill = (info.IsQuestSkill) ? (baseCard.QuestSkills.Count > 0) : (baseCard.GvgSkills.Count > 0);
                isGray = !hasSkill;
            }

            // Gray is cleared before RecreateGraphicInfo so the color group is rebuilt from the
            // button's un-grayed graphics, and only then is the computed state applied.
            this.useButton.IsGray = false;
            this.useButton.CachedGraphicColorGroup.RecreateGraphicInfo();
            this.useButton.IsGray = isGray;
            this.useButton.IsEnabled = !isGray;
            if (isGray)
            {
                return;
            }

            // baseCard is non-null from here on, because the null case returned above.
            characterTypeName = baseCard.CharacterTypeName;
            if (info.IsSkill)
            {
                // A skill item is blocked only when every skill of the matching kind is at max
                // level.
                isLvMax = (info.IsQuestSkill) ? baseCard.IsQuestSkillAllMaxLv : baseCard.IsGvgSkillAllMaxLv;
            }
            else
            {
                isLvMax = baseCard.IsLvMax;
            }

            // The lambda captures this row's info and this cell, so the list callback later gets
            // exactly this row's item.
            this.onClickUse = () => onClickUse.SafeInvoke(info, this);
        }

        void Awake() { this.useButton.ClickHandler.AddListener(this.OnClickUse); }

        public void OnClickUse()
        {
            // At max level the caller's callback is not run; an alert with the character type name
            // formatted into the localized text is shown instead, using the skill message for
            // skill items.
            if (isLvMax)
            {
                string format = Localizer.Localize(isSkill ? "UI_DES_SKILL_LEVEL_ALL_MAX_ERROR" : "UI_DES_BASE_LEVEL_MAX_ERROR");
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, string.Format(format, characterTypeName));
            }
            else
            {
                this.onClickUse.SafeInvoke();
            }
        }

        public void SetStrengthenAnimation(GoTweenFlow timeline)
        {
            this.effectThumbnail.transform.localScale = Vector3.one;
            this.effectThumbnail.gameObject.SetActive(true);
            // The inner flow is inserted at time 0, so it runs alongside whatever else the caller
            // adds to the same timeline.
            GoTweenFlow flow = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            // Over 0.5 seconds the effect copy fades from opaque to transparent while scaling from
            // 1 toward FeedItemScale; the scale was reset to one above so repeated plays start
            // from the same size.
            flow.insert(0f, this.effectThumbnail.FadeFromTo(1f, 0f, 0.5f));
            flow.insert(0f, this.effectThumbnail.transform.LocalScaleTo(ViewConst.StrengthenAnimation.FeedItemScale, 0.5f));
            timeline.insert(0f, flow);
        }

        void OnDisable()
        {
            // The gray tint is cleared whenever the cell is disabled; ResetView sets it again when
            // the cell is shown.
            this.useButton.IsGray = false;
        }

        #region private fields
        [SerializeField]
        private Image thumbnail;
        [SerializeField]
        private Image effectThumbnail;
        [SerializeField]
        private BasicText itemName;
        [SerializeField]
        private BasicText itemAmount;
        [SerializeField]
        private BasicButton useButton;

        /// <summary>
        /// Set by ResetView; calls the list's callback with this row's item and cell.
        /// </summary>
        private Action onClickUse;
        private RectTransform cachedRectTransform;
        private string characterTypeName;
        private bool isLvMax;
        private bool isSkill;
        #endregion
    }
}

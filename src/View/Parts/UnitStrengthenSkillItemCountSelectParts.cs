/*
 * Variant of the item-count popup for skill items, which also asks which skill to level.
 * Initialize fills one select cell per quest or GvG skill of the base card, chosen by the selected
 * feed item, and hides unused cells. Picking a skill stores its id, may unlock the decide button
 * and refreshes the coin cost; when the item targets all skills no pick is needed. Dry runs and
 * the decide step pass the chosen skill id to the model, and closing clears every cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class UnitStrengthenSkillItemCountSelectParts : UnitStrengthenItemCountSelectParts
    {
        #region Public methods
        public static void Show(UnitStrengthenModel model, Action onDecide)
        {
            UnitStrengthenSkillItemCountSelectParts parts = ScreenManager.AddParts<UnitStrengthenSkillItemCountSelectParts>(ScreenRoot.Popup, "Parts/Unit/UnitStrengthenSkillItemCountSelectParts", ScreenManager.CurrentScreen.CacheKey);
            parts.Initialize(model, onDecide);
            parts.StartCoroutine(parts.InitializeCountSelectParts(model.MaxSelectElementCount));
            parts.Open();
        }

        public override void OnClickDecide()
        {
            // Writes the skill id with count 0 before the base re-checks the dry run and writes
            // the count.
            this.Model.SelectFeedItem(null, 0, this.currentSkillId);
            base.OnClickDecide();
        }
        #endregion

        #region Protected Methods
        protected override void OnClosed()
        {
            // Cells drop their callbacks and gray tint before the base runs the decide callback or
            // the reset.
            foreach (var component in this.skillComponents)
            {
                component.Clear();
            }
            base.OnClosed();
        }

        protected override void Initialize(UnitStrengthenModel model, Action onDecide)
        {
            base.Initialize(model, onDecide);

            // -1 means no skill has been chosen yet.
            currentSkillId = -1;
            StrengthenBaseCardInfo baseCard = model.GetItemStrengthenBaseCard();
            // Depends on the feed item that the content selected before Show.
            UnitStrengthenItemInfo item = model.SelectedFeedItem;
            List<CardSkillInfo> list = item.IsQuestSkill ? baseCard.QuestSkills : baseCard.GvgSkills;

            // コンポーネントの初期化
            int skillCount = list.Count;
            for (int i = 0; i < skillComponents.Length; i++)
            {
                bool isActive = i < skillCount;
                skillComponents[i].gameObject.SetActive(isActive);
                if (!isActive)
                    continue;
                // Choosing a skill stores its id, then updates the button and the coin cost.
                skillComponents[i].Initialize(list[i], item.IsAllSkill, toggleGroup, (id) =>
                {
                    currentSkillId = id;
                    UnLockDecideButton();
                    UpdateConsumeCoin(this.GetDryrunResult());
                });
            }
            isAllSkillTarget = item.IsAllSkill;
        }

        protected override bool EnableDecideButton()
        {
            // Example: count 2 with no skill chosen stays locked unless the item targets all
            // skills; count 0 is locked in every case.
            return base.EnableDecideButton() && (isAllSkillTarget || (currentSkillId > -1));
        }

        protected override IUnitStrengthenResultInfo GetDryrunResult()
        {
            return this.Model.ExecuteItemStrengthenDryrun(this.CurrentCount, this.currentSkillId);
        }
        #endregion

        #region Private Fields
        [SerializeField]
        private ToggleGroup toggleGroup;
        [SerializeField]
        private UnitStrengthenSkillSelectCellParts[] skillComponents;

        private int currentSkillId;
        private bool isAllSkillTarget;
        #endregion
    }
}

/*
 * One selectable skill row in the skill item popup. Initialize shows the skill's name and level
 * and decides whether the row can be toggled. It also sets the row's selected look, background and
 * gray tint, and wraps the popup's callback with the skill id. Turning the toggle on reports that
 * id; a tap flips the toggle, a long tap opens the skill detail popup, and Clear drops the
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class UnitStrengthenSkillSelectCellParts : MonoBehaviour
    {
        #region Public Methods
        public void Initialize(CardSkillInfo skillInfo, bool isAllSkillTarget, ToggleGroup toggleGroup, Action<int> onSelectSkill)
        {
            this.isAllSkillTarget = isAllSkillTarget;
            this.isLvMax = skillInfo.IsLvMax;
            this.info = skillInfo;

            this.nameText.text = skillInfo.Name;
            this.lvText.text = skillInfo.Lv.ToString();

            // Max-level skills and all-skill items cannot be toggled, and they leave the toggle
            // group so they do not take part in the others' selection.
            this.toggle.enabled = !(skillInfo.IsLvMax || isAllSkillTarget);
            this.toggle.group = this.toggle.enabled ? toggleGroup : null;
            // The toggle starts off each time the row is set up.
            this.toggle.ForceSetIsOn(false);

            // For all-skill items, every skill not at max level is shown as selected.
            this.selectToggle.OnValueChange(isAllSkillTarget && !skillInfo.IsLvMax);
            this.backgroundToggle.OnValueChange(skillInfo.IsYokaiSkill);
            // Max-level skills are tinted gray.
            this.colorGroup.EffectColor = skillInfo.IsLvMax ? ViewConst.GrayOutColor : Color.white;
            this.onSelectSkill = () => onSelectSkill.SafeInvoke(skillInfo.Id);
        }

        public void OnValueChange(bool isOn)
        {
            // Only turning on reports the skill; turning off, for example when another toggle in
            // the group takes over, does nothing.
            if (isOn)
            {
                this.onSelectSkill.SafeInvoke();
            }
        }

        // The editor wired the toggle's change to OnValueChange, and the cell's button: a tap to OnClick, a long tap to OnLongTap.
        void Awake() { this.toggle.onValueChanged.AddListener(this.OnValueChange); this.button.ClickHandler.AddListener(this.OnClick); this.button.LongTapHandler.AddListener(this.OnLongTap); }

        public void OnClick()
        {
            // Taps do nothing for all-skill items or max-level skills, matching the disabled
            // toggle.
            if (this.isAllSkillTarget) { return; }
            if (this.isLvMax) { return; }
            this.toggle.isOn = !this.toggle.isOn;
        }

        public void OnLongTap()
        {
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new CardSkillDetailContent(this.info));
        }

        public void Clear()
        {
            this.onSelectSkill = null;
            this.colorGroup.EffectColor = Color.white;
        }
        #endregion

        #region Private Fields
        [SerializeField]
        private BasicText nameText;
        [SerializeField]
        private BasicText lvText;
        [SerializeField]
        private GraphicColorGroup colorGroup;
        [SerializeField]
        private BasicToggle toggle;
        [SerializeField]
        private NoneToggleTransition backgroundToggle;
        [SerializeField]
        private NoneToggleTransition selectToggle;
        [SerializeField]
        private BasicButton button;

        private Action onSelectSkill;
        private CardSkillInfo info;
        private bool isAllSkillTarget;
        private bool isLvMax;
        #endregion
    }
}

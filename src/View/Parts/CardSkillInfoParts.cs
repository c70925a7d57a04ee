/*
 * One row in a skill list. Initialize stores the info and styles the row by skill kind. Tapping
 * the row opens a detail popup with a close button for the stored skill.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    public class CardSkillInfoParts : MonoBehaviour
    {
        [SerializeField]
        NoneToggleTransition background;
        [SerializeField]
        BasicText skillName;
        [SerializeField]
        GameObject lvRoot;
        [SerializeField]
        BasicText lv;
        [SerializeField]
        GameObject afterEvolution;
        [SerializeField]
        BasicButton button;

        /// <summary>
        /// This is kept so OnClick can open the detail popup for the same skill that Initialize
        /// displayed.
        /// </summary>
        CardSkillInfo info;

        // The editor wired the skill's button to OnClick.
        void Awake() { button.ClickHandler.AddListener(OnClick); }

        /// <summary>
        /// スキル情報を表示する
        /// </summary>
        public void Initialize(CardSkillInfo info)
        {
            this.info = info;
            // The background's toggle transition follows whether the skill is a yokai skill.
            background.OnValueChange(info.IsYokaiSkill);
            skillName.text = info.Name;
            // Evolution skills get a yellow name, a hidden level and the after-evolution marker.
            // Other skills get the body colour and a level.
            skillName.ColorType = info.IsEvolutionSkill ? FontColorType.SkillEvolutionYellow : FontColorType.Body;
            lvRoot.SetActive(!info.IsEvolutionSkill);
            if (!info.IsEvolutionSkill)
            {
                // The level text is only written when its root is visible.
                lv.text = info.Lv.ToString();
            }
            afterEvolution.SetActive(info.IsEvolutionSkill);
        }

        /// <summary>
        /// スキルをタップした時の動作
        /// </summary>
        public void OnClick()
        {
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new IPopup[] { new CardSkillDetailContent(info) });
        }
    }
}

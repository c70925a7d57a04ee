/*
 * Fills a skill detail view from a CardSkillInfo. The texts are set at once, and the icon arrives
 * later through an asynchronous load under the current screen's cache key.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class CardSkillDetailParts : MonoBehaviour
    {
        [SerializeField]
        Image skillIcon;
        [SerializeField]
        BasicText skillName;
        [SerializeField]
        BasicText skillLevel;
        [SerializeField]
        BasicText usePointLabel;
        [SerializeField]
        BasicText usePoint;
        [SerializeField]
        BasicText skillDescription;

        /// <summary>
        /// スキル情報を表示する
        /// </summary>
        public void Initialize(CardSkillInfo info)
        {
            ResourceManager.GetAsync<Sprite>(info.IconAssetPath, View.ScreenManager.CurrentScreen.CacheKey, sprite => { skillIcon.sprite = sprite; });
            skillName.text = info.Name;
            skillLevel.text = info.Lv.ToString();
            skillDescription.text = info.Description;

            // Only the label's visibility follows IsUseSpSkill. The point value text is written in
            // every case.
            usePointLabel.gameObject.SetActive(info.IsUseSpSkill);
            usePoint.text = info.Sp.ToString();
        }
    }
}

/*
 * Lists the skills an evolution added. Initialize shows one prebuilt row per added skill with its
 * name and hides the rest. It sizes the skill area to 60 per added skill plus 8 of padding, then
 * zeroes this object's vertical offsets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    public class UnitEvolutionSkillResultParts : MonoBehaviour
    {
        private const float SkillHeight = 60;
        private const float SkillAreaPadding = 8;

        [SerializeField]
        private RectTransform skillArea;

        [SerializeField]
        private SkillParam[] skillComponents;
        
        public void Initialize(UnitEvolutionResultInfo info)
        {
            int count = info.AddedSkills.Count;
            for (int i = 0; i < skillComponents.Length; i++)
            {
                var skill = skillComponents[i];
                var isActive = i < count;
                skill.Root.SetActive(isActive);
                if (!isActive) continue;

                var result = info.AddedSkills[i];
                skill.Name.text = result.Name;
            }

            // Uses the full added count even if it exceeds the rows. For example, 2 skills give 2
            // * 60 + 8 = 128, and none gives 8.
            var skillAreaHeight = count * SkillHeight + SkillAreaPadding;
            var sizeDelta = skillArea.sizeDelta;
            sizeDelta.y = skillAreaHeight;
            skillArea.sizeDelta = sizeDelta;

            var rect = transform as RectTransform;
            // Zero vertical offsets put the rect's bottom and top edges on its anchors.
            var offsetMin = rect.offsetMin;
            offsetMin.y = 0;
            rect.offsetMin = offsetMin;
            var offsetMax = rect.offsetMax;
            offsetMax.y = 0;
            rect.offsetMax = offsetMax;
        }

        [Serializable]
        public struct SkillParam
        {
            public GameObject Root;
            public BasicText Name;
        }
    }
}

/*
 * Shows one yokai's EXP gauge, with the level kept on its card thumbnail. Setup draws the
 * thumbnail at the pre-quest level and stores the level gain and final rate. CreateExpAnimation
 * builds the gauge through the shared QuestResultExpParts helper and sends each new level to the
 * thumbnail. Unlike the student part, it has no empty-slot case: Setup reads the info unchecked,
 * and CreateExpAnimation always returns a flow.
 */
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	/// <summary>
	/// 妖怪のEXPゲージの表示
	/// </summary>
	public class QuestResultYokaiParts : MonoBehaviour
	{
		[SerializeField]
		private CardThumbnailParts yokaiThumbnail = null;
		[SerializeField]
		private Product.UI.Component.BasicSlider expSlider = null;
		[SerializeField]
		private RectTransform levelUpIcon = null;

		private int beforeLevel = 0;
        private int levelUpCount = 0;
        private float currentExpRate = 0.0f;

        public void Setup(QuestResultYokaiInfo yokaiInfo)
		{
            yokaiThumbnail.Setup(yokaiInfo.AssetPath, yokaiInfo.BeforeLevel, yokaiInfo.Rarity, isStudent: false);
            expSlider.value = yokaiInfo.BeforeExpRate;

            beforeLevel = yokaiInfo.BeforeLevel;
			// Example: before level 10 and after level 11 give one full fill, which calls
			// UpdateLevel(11), then a fill from 0 to AfterExpRate.
			levelUpCount = yokaiInfo.AfterLevel - yokaiInfo.BeforeLevel;
			currentExpRate = yokaiInfo.AfterExpRate;
        }

        public AbstractGoTween CreateExpAnimation()
        {
            return QuestResultExpParts.CreateExpGaugeAnimation(
                expSlider,
                beforeLevel,
                levelUpCount,
                currentExpRate,
                levelUpIcon,
                lv => yokaiThumbnail.UpdateLevel(lv));
        }
	}
}

/*
 * Fills the evolution confirmation panel from a unit and its evolution dry-run result. Initialize
 * sizes the panel to the window height, shows before and after rarity marks, loads the after-card
 * evolution icon, fills the status rows and shrinks the status area for unused ones. It then
 * starts loading both unit images. The two image loads share a counter, so the fade-in tween
 * starts only when the second one finishes. Destroy finishes and destroys the tween, clears and
 * hides both images, and unloads the EvolutionConfirm cache.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
	public class UnitEvolutionConfirmParts : MonoBehaviour
	{
        /// <summary>
        /// The base height fits every status row, and each hidden row subtracts 30. With 4 rows and
        /// 2 diffs, the area is 304 - 2 * 30 = 244.
        /// </summary>
        private static readonly float StatusAreaBaseHeight = 304f;
        private static readonly float StatusParamHeight = 30f;

        [SerializeField]
        private RawImage beforeImage;

        [SerializeField]
        private RawImage afterImage;

        [SerializeField]
        private GameObject[] beforeRarities;

        [SerializeField]
        private GameObject[] afterRarities;

        [SerializeField]
        private RectTransform statusArea;

        [SerializeField]
        private StatusParam[] statusParams;

        [SerializeField]
        private BasicText confirmText;

        [SerializeField]
        private GameObject[] beforeCardRarites;

        [SerializeField]
        private GameObject[] afterCardRarites;

        [SerializeField]
        private Image afterCardEvolutionIcon;

        private GoTweenFlow cardTween;

        public void Initialize(float windowHeight, UnitListInfo beforeInfo, UnitEvolutionResultInfo dryrunInfo)
        {
            var rt = transform as RectTransform;
            var size = rt.sizeDelta;
            size.y = windowHeight;
            rt.sizeDelta = size;

            // A mark shows when its index is below the rarity, so rarity 3 shows the first three.
            // The card rarity array is indexed by the same loop, so it needs at least as many
            // entries as beforeRarities; the same holds for the after arrays.
            for (int i = 0; i < beforeRarities.Length; i++)
            {
                beforeRarities[i].SetActive(i < beforeInfo.Rarity);
                beforeCardRarites[i].SetActive(i < beforeInfo.Rarity);
            }
            for (int i = 0; i < afterRarities.Length; i++)
            {
                afterRarities[i].SetActive(i < dryrunInfo.ResultUnitInfo.Rarity);
                afterCardRarites[i].SetActive(i < dryrunInfo.ResultUnitInfo.Rarity);
            }

            var path = PathUtil.GetMediumEvolutionIconPath(dryrunInfo.ResultUnitInfo.Rarity, !dryrunInfo.ResultUnitInfo.IsYokai);
            // The icon keeps its previous sprite until this asynchronous load calls back.
            ResourceManager.GetAsync<Sprite>(path, ResourceCacheKey.Common, (res) =>
            {
                afterCardEvolutionIcon.sprite = res;
            });

            var diffs = dryrunInfo.StatusDiff;
            var count = diffs.Count;
            // Rows past the diff count are hidden, and diffs beyond the number of rows are not
            // shown.
            for (int i = 0; i < statusParams.Length; i++)
            {
                var isActive = i < count;
                statusParams[i].Root.SetActive(isActive);
                if (!isActive) continue;
                var info = diffs[i];
                SetParam(i, info.ParamName, info.ParamValue, info.DiffValue);
            }
            var height = statusArea.sizeDelta;
            height.y = StatusAreaBaseHeight - (statusParams.Length - count) * StatusParamHeight;
            statusArea.sizeDelta = height;

            // Both callbacks pre-increment this shared local, so whichever load finishes second
            // passes 2 and triggers the fade, whatever the completion order.
            int loadCount = 0;
            ResourceManager.GetAsync<Texture2D>(beforeInfo.MediumAssetPath, ResourceCacheKey.EvolutionConfirm, (tex) => OnLoadCompleteImage(beforeImage, tex, ++loadCount));
            ResourceManager.GetAsync<Texture2D>(dryrunInfo.ResultUnitInfo.MediumAssetPath, ResourceCacheKey.EvolutionConfirm, (tex) => OnLoadCompleteImage(afterImage, tex, ++loadCount));

            // The message and its color both follow IsValidEvolution: Primary for the confirm
            // text, Error for the not-enough-conditions text.
            confirmText.DicKey = dryrunInfo.IsValidEvolution ? "UI_DES_AWAKENING_CONFIRM" : "UI_DES_AWAKENING_NOT_ENOUGH_CONDITIONS";
            confirmText.ColorType = dryrunInfo.IsValidEvolution ? FontColorType.Primary : FontColorType.Error;
        }

        public void Destroy()
        {
            // CompleteImmediate drives a running fade to its end before destroy. The reset below
            // then hides the images anyway.
            if (cardTween != null && cardTween.state != GoTweenState.Destroyed)
            {
                cardTween.CompleteImmediate();
                cardTween.destroy();
            }

            beforeImage.texture = afterImage.texture = null;
            beforeImage.color = afterImage.color = new Color(1f, 1f, 1f, 0f);
            // The cache is unloaded only after both images have dropped their texture references.
            ResourceManager.UnloadCache(ResourceCacheKey.EvolutionConfirm);
        }

        private void SetParam(int index, string label, string beforeValue, string afterValue)
        {
            statusParams[index].Label.text = label;
            statusParams[index].BeforeValue.text = beforeValue;
            statusParams[index].AfterValue.text = afterValue;
            // Only the before value is resized, to its preferred width. The label and after value
            // keep their laid-out sizes.
            var size = statusParams[index].BeforeValue.rectTransform.sizeDelta;
            size.x = statusParams[index].BeforeValue.preferredWidth;
            statusParams[index].BeforeValue.rectTransform.sizeDelta = size;
        }
        
        /// <summary>
        /// Sets one image's texture. loadCount is the shared counter after this load completes, and
        /// only at 2 does it build a flow that fades both images to full alpha over 0.1 seconds
        /// together.
        /// </summary>
        private void OnLoadCompleteImage(RawImage image, Texture2D tex, int loadCount)
        {
            image.texture = tex;

            if (loadCount < 2) return;

            cardTween = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            cardTween.insert(0f, beforeImage.FadeTo(1f, 0.1f));
            cardTween.insert(0f, afterImage.FadeTo(1f, 0.1f));
            cardTween.play();
        }
        
        /// <summary>
        /// One status row as wired in the inspector: the root, which is shown or hidden, and its
        /// label, before and after texts.
        /// </summary>
        [System.Serializable]
        private struct StatusParam
        {
            public GameObject Root;
            public BasicText Label;
            public BasicText BeforeValue;
            public BasicText AfterValue;
        }
    }
}

/*
 * Fills a mission detail view from a MissionInfo: the description, the progress as both text and
 * bar, and a fixed set of reward slots, each showing one reward or hidden when there is none for
 * it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    [DisallowMultipleComponent]
    public class MissionDetailParts : MonoBehaviour
    {
        [SerializeField] private BasicText detailText;
        [SerializeField] private BasicSlider progressBar;
        [SerializeField] private BasicText progressText;
        [SerializeField] private RewardObject[] rewardObjs;

        public void Initialize(MissionInfo info)
        {
            detailText.text = info.Description;
            // Progress reads as current over maximum; for example, 3 and 10 give "3/10", while the
            // bar takes ProgressRate as given.
            progressText.text = info.Progress + "/" + info.MaxProgress;
            progressBar.value = info.ProgressRate;
            for (int i = 0; i < rewardObjs.Length; ++i)
            {
                // Slots beyond the reward count receive null and hide, so three slots with two
                // rewards show the first two and hide the third; rewards beyond the slot count are
                // not shown.
                rewardObjs[i].ResetView(i < info.Rewards.Count ? info.Rewards[i] : null);
            }
        }

        [Serializable]
        private class RewardObject
        {
            [SerializeField] private GameObject root;
            [SerializeField] private Image icon;
            [SerializeField] private BasicText amount;
            [SerializeField] private BasicText name;

            public void ResetView(MissionRewardItemInfo info)
            {
                if (info == null)
                {
                    root.SetActive(false);
                    return;
                }

                root.SetActive(true);
                // The icon is assigned whenever the async load under the Tmp cache key calls back,
                // which can be after this method returns.
                ResourceManager.GetAsync<Sprite>(info.ThumbnailAssetPath, ResourceCacheKey.Tmp, sprite =>
                {
                    icon.sprite = sprite;
                });

                // The amount is shown only above 1, so a single item shows just its name.
                bool showAmount = info.Amount > 1;
                amount.gameObject.SetActive(showAmount);
                if (showAmount)
                    amount.text = info.AmountText;

                name.text = info.Name;
            }
        }
    }
}

/*
 * Collects the rewards for a care level-up and prepares the text that lists them. The voice,
 * background and episode lists are kept as references to the VO's lists, while each reward item is
 * wrapped in an ItemInfo. The reward body text is built once in the constructor, so later changes
 * to the lists do not reach it. GetRewardText puts a localized header with the new level in front
 * of that body.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    public class DormitoryLvUpRewardInfo
    {
        private string rewardText;

        private DormitoryLvUpRewardInfo(DormitoryLvUpRewardVO vo)
        {
            RewardVoices = vo.RewardVoices;
            RewardBackgrounds = vo.RewardBackgrounds;
            RewardItems = vo.RewardItems.Select(e => new ItemInfo(e)).ToList();
            UnlockEpisodes = vo.UnlockEpisodes;
            SetRewardText();
        }

        #region --- property ---

        public List<string> RewardVoices
        {
            get; private set;
        }

        public List<string> RewardBackgrounds
        {
            get; private set;
        }

        public List<ItemInfo> RewardItems
        {
            get; private set;
        }

        public List<string> UnlockEpisodes
        {
            get; private set;
        }

        #endregion

        public static DormitoryLvUpRewardInfo Create(DormitoryLvUpRewardVO vo)
        {
            return new DormitoryLvUpRewardInfo(vo);
        }

        public bool HasReward
        {
            get
            {
                // True when at least one of the four lists is non-null and non-empty.
                var ret = (RewardItems != null && RewardItems.Count > 0)
                    || (RewardBackgrounds != null && RewardBackgrounds.Count > 0)
                    || (RewardVoices != null && RewardVoices.Count > 0)
                    || (UnlockEpisodes != null && UnlockEpisodes.Count > 0);
                return ret;
            }
        }

        public string GetRewardText(int lv)
        {
            string text = string.Format(Localizer.Localize("UI_DES_CARE_LVUP_REWARD"), lv);
            // For level 5 with one voice reward, the result is the localized header for 5, a
            // newline, then the voice line and its trailing newline.
            text = text + "\n" + rewardText;
            return text;
        }

        private void SetRewardText()
        {
            // Lines come in a fixed order (voices, backgrounds, episodes, items), each ending in a
            // newline; null lists are skipped, and with nothing at all the body stays empty.
            string text = string.Empty;
            if (RewardVoices != null)
            {
                foreach (var reward in RewardVoices)
                {
                    text = text + string.Format(Localizer.Localize("UI_REWARD_VOICE_FORMAT"), reward) + "\n";
                }
            }

            if (RewardBackgrounds != null)
            {
                foreach (var reward in RewardBackgrounds)
                {
                    text = text + string.Format(Localizer.Localize("UI_REWARD_BACKGROUND_FORMAT"), reward) + "\n";
                }
            }

            if (UnlockEpisodes != null)
            {
                foreach (var reward in UnlockEpisodes)
                {
                    // The episode string itself is passed to string.Format as the format string.
                    text = text + string.Format(reward) + "\n";
                }
            }

            if (RewardItems != null)
            {
                foreach (var itemInfo in RewardItems)
                {
                    // Item lines read as the item name, a space, then the amount in the localized
                    // quantity format.
                    text = text + itemInfo.Name + " " + string.Format(Localizer.Localize("UI_PARAM_ITEM_QUANTITY"), itemInfo.Amount) + "\n";

                }
            }

            rewardText = text;
        }
    }
}

/*
 * Turns the DM result of reading an episode into a reward item and a multi-line reward text. Each
 * public constructor picks the unlock lines for its result type: characters for main episodes,
 * backgrounds then voices for character episodes, and none for letters and events. All of them
 * pass through the private constructor, which adds the reward item as the last line. For example,
 * a character result with one background and one voice gives three lines: background, voice, item.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーを読み終えた時の結果（報酬と解放されたもの）
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryReadResultInfo
    {
        /// <summary>
        /// 報酬アイテム
        /// </summary>
        public ItemInfo RewardItem { get; private set; }

        /// <summary>
        /// 報酬の表示文言。解放されたキャラクター、背景、ボイス、アイテムの順に1行ずつ。
        /// </summary>
        public string RewardInformation { get; private set; }

        /// <summary>
        /// Each unlocked character becomes one line, formatted with its name.
        /// </summary>
        public StoryReadResultInfo(ReadMainEpisodeResultVO vo)
            : this(vo, vo.UnlockCharacters.Select(c => string.Format(Localizer.Localize("UI_REWARD_CHARACTER_FORMAT"), c.Name)))
        {
        }

        /// <summary>
        /// Null background or voice arrays count as nothing unlocked.
        /// </summary>
        public StoryReadResultInfo(ReadCharacterEpisodeResultVO vo)
            : this(vo,
                (vo.UnlockedBackgrounds ?? new BackgroundVO[0]).Select(b => string.Format(Localizer.Localize("UI_REWARD_BACKGROUND_FORMAT"), b.Name))
                .Concat((vo.UnlockedVoices ?? new RewardVoiceVO[0]).Select(v => string.Format(Localizer.Localize("UI_REWARD_VOICE_FORMAT"), v.Name))))
        {
        }

        /// <summary>
        /// Letter and event results produce only the reward item line.
        /// </summary>
        public StoryReadResultInfo(ReadLetterEpisodeResultVO vo)
            : this(vo, Enumerable.Empty<string>())
        {
        }

        public StoryReadResultInfo(ReadEventEpisodeResultVO vo)
            : this(vo, Enumerable.Empty<string>())
        {
        }

        /// <summary>
        /// Every result type is expected to carry a reward item, since its name and amount are
        /// always read.
        /// </summary>
        private StoryReadResultInfo(ReadEpisodeResultBaseVO vo, IEnumerable<string> unlockedLines)
        {
            RewardItem = new ItemInfo(vo.RewardItem);
            // Copying to a list lets the item line go after every unlock line.
            var lines = unlockedLines.ToList();
            lines.Add(RewardItem.Name + " " + string.Format(Localizer.Localize("UI_PARAM_ITEM_QUANTITY"), RewardItem.Amount));
            // Lines are joined with newlines, with no newline at the end.
            RewardInformation = string.Join("\n", lines.ToArray());
        }
    }
}

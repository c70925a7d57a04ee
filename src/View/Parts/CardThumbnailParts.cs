/*
 * Base card icon. Setup marks the card empty when the asset path is null or empty, then runs six
 * virtual steps in order: thumbnail, rarity, level, level frame, background and evolution icon. An
 * empty card shows the empty image and hides the rarity stars, the level and the level frame. Each
 * step skips when its field is unassigned, so a prefab can leave parts out. Subclasses change the
 * empty image, the thumbnail loading and the evolution icon size. Student and yokai cards differ
 * in level outline colour, frame and background.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// カードのサムネイル
    /// </summary>
    public class CardThumbnailParts : MonoBehaviour
    {
        [SerializeField]
        protected Image background;
        [SerializeField]
        protected Image thumbnail;
        [SerializeField]
        protected GameObject[] levelFrame;
        [SerializeField]
        protected UI.Component.BasicText levelText;
        [SerializeField]
        protected GameObject[] rarities;
        [SerializeField]
        protected Image evolutionIcon;

        /// <summary>
        /// These are the outline colours used for the level text, chosen by isStudent.
        /// </summary>
        static readonly Color StudentFrameColor = new Color(253f / 255f, 81f / 255f, 107f / 255f, 1f);
        static readonly Color YokaiFrameColor = new Color(62f / 255f, 160f / 255f, 207f / 255f, 1f);

        /// <summary>
        /// Only Setup sets this. A step called directly before any Setup sees false.
        /// </summary>
        protected bool IsEmpty
        {
            get;
            private set;
        }

        protected virtual string EmptyImagePath
        {
            get
            {
                return "ui_common|thumb_empty";
            }
        }


        /// <summary>
        /// カードアイコンの設定
        /// </summary>
        public virtual void Setup(string assetPath, int level = 0, int rarity = 0, bool isEvolution = false, bool isStudent = true)
        {
            // This must be set before the steps below, because each of them reads it.
            IsEmpty = string.IsNullOrEmpty(assetPath);
            SetThumbnail(assetPath);
            SetRarity(rarity);
            SetLevel(level, isStudent);
            SetLevelFrame(isStudent);
            SetBackground(isStudent);
            SetEvolutionIcon(isEvolution, rarity, isStudent);
        }

        /// <summary>
        /// 表示しているカードアイコンのレベルを変更する
        /// </summary>
        public void UpdateLevel(int level)
        {
            // This only rewrites the text. It keeps the outline colour and does not show a text
            // that Setup hid for an empty card. The result is the localized level label followed
            // by the number, such as the label then 12.
            if (levelText != null)
            {
                levelText.text =
                    DM.Localizer.Localize("UI_PARAM_LEVEL") + level;
            }
        }

        /// <summary>
        /// サムネイル画像の設定
        /// </summary>
        /// <param name="assetPath">アイコンアセットパス</param>
        protected virtual void SetThumbnail(string assetPath)
        {
            if (thumbnail == null)
            {
                return;
            }
            if (IsEmpty)
            {
                // The empty image is cached under Common, while a card sprite goes under the
                // current screen's key.
                ResourceManager.GetAsync<Sprite>(EmptyImagePath, ResourceCacheKey.Common, res =>
                {
                    thumbnail.sprite = res;
                });
            }
            else
            {
                ResourceManager.GetAsync<Sprite>(assetPath, View.ScreenManager.CurrentScreen.CacheKey, res =>
                {
                    thumbnail.sprite = res;
                });
            }
        }

        /// <summary>
        /// レア度の設定
        /// </summary>
        protected virtual void SetRarity(int rarity)
        {
            if (rarities == null)
            {
                return;
            }
            if (0 < rarities.Length)
            {
                // The stars' shared parent, taken from the first star, is hidden as a whole for
                // empty cards.
                rarities[0].transform.parent.gameObject.SetActive(!IsEmpty);
            }
            if (!IsEmpty)
            {
                for (int i = 0; i < rarities.Length; i++)
                {
                    // Star i is shown when i is below rarity. Example: rarity 2 shows stars 0 and
                    // 1.
                    rarities[i].SetActive(i < rarity);
                }
            }
        }

        /// <summary>
        /// レベルの設定
        /// </summary>
        protected virtual void SetLevel(int level, bool isStudent)
        {
            if (levelText == null)
            {
                return;
            }
            levelText.gameObject.SetActive(!IsEmpty);
            if (!IsEmpty)
            {
                levelText.text =
                    DM.Localizer.Localize("UI_PARAM_LEVEL") + level;
                // The outline colour marks student cards versus yokai cards.
                levelText.EffectColor = isStudent ? StudentFrameColor : YokaiFrameColor;
            }
        }

        /// <summary>
        /// レベルフレームの設定
        /// </summary>
        protected virtual void SetLevelFrame(bool isStudent)
        {
            if (levelFrame == null)
            {
                return;
            }
            if (0 < levelFrame.Length)
            {
                // The frames' parent, taken from the first frame, is hidden for empty cards.
                levelFrame[0].transform.parent.gameObject.SetActive(!IsEmpty);
            }
            if (IsEmpty)
            {
                return;
            }
            if (0 < levelFrame.Length)
            {
                // Frame 0 is the student frame and frame 1 is the yokai frame. With only one
                // entry, only the student frame is toggled.
                levelFrame[0].SetActive(isStudent);
            }
            if (1 < levelFrame.Length)
            {
                levelFrame[1].SetActive(!isStudent);
            }
        }

        /// <summary>
        /// 背景の設定
        /// </summary>
        protected virtual void SetBackground(bool isStudent)
        {
            if (background == null)
            {
                return;
            }
            // The background is loaded synchronously from Common and chosen only by isStudent.
            // Empty cards get it too.
            background.sprite = ResourceManager.GetSync<Sprite>(isStudent ? "ui_common|cd_icon_bg_s" : "ui_common|cd_icon_bg_m", ResourceCacheKey.Common);
        }

        /// <summary>
        /// 進化アイコンの設定
        /// </summary>
        protected virtual void SetEvolutionIcon(bool isEvolution, int rarity, bool isStudent)
        {
            if (evolutionIcon == null)
            {
                return;
            }
            evolutionIcon.gameObject.SetActive(isEvolution);
            if (isEvolution)
            {
                // This uses the small icon path. CardLargeParts and CardMediumParts override this
                // step with their own sizes.
                var iconPath = PathUtil.GetSmallEvolutionIconPath(rarity, isStudent);
                ResourceManager.GetAsync<Sprite>(iconPath, ResourceCacheKey.Common, (Sprite res) =>
                {
                    evolutionIcon.sprite = res;
                });
            }
        }
    }
}

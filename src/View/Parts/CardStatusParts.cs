/*
 * Card status panel. Initialize sizes the root to the popup size, then fills in the name, card
 * image, level, evolution icon, rarity stars and experience gauge. It finishes with the parameter
 * rows chosen by card kind. Rows 0 to 3 always show cost, limit break, offense and defence. Rows 4
 * and 5 show HP and trust for students and are hidden for yokai. A long tap opens CardViewerParts
 * with the large asset.
 */
using System;
using Product.UI.Component;
using Product.View;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// カードのステータス
    /// </summary>
    public class CardStatusParts : MonoBehaviour
    {
        /// <summary>
        /// One parameter row: a root object that is shown or hidden, a label set by dictionary key,
        /// and a value text.
        /// </summary>
        [Serializable]
        public struct ParamComponent
        {
            public GameObject Root;
            public BasicText Label;
            public BasicText Value;
        }

        /// <summary>
        /// This only selects the label key. The row order is set by the Initialize methods, not by
        /// this enum's order.
        /// </summary>
        enum ParamType
        {
            Cost,
            Offense,
            Defence,
            Hp,
            LimitBreakCount,
            Intimacy,
        }

        [SerializeField]
        BasicText cardName;
        [SerializeField]
        RawImage cardImage;
        [SerializeField]
        GameObject[] rarities;
        [SerializeField]
        BasicText lv;
        [SerializeField]
        Image evolutionIcon;
        [SerializeField]
        BasicSlider expGauge;
        [SerializeField]
        ParamComponent[] paramComponents;
        [SerializeField]
        BasicButton cardButton;

        /// <summary>
        /// OnLongTap, SetRarity and SetEvolutionIcon read this field rather than taking the info as
        /// a parameter.
        /// </summary>
        CardStatusInfo info;

        // The editor wired a long tap on the card's button to OnLongTap.
        void Awake() { cardButton.LongTapHandler.AddListener(OnLongTap); }

        /// <summary>
        /// カードステータスパーツの初期化
        /// </summary>
        public void Initialize(CardStatusInfo info, Vector2 popupSize)
        {
            this.info = info;

            (base.transform as RectTransform).sizeDelta = popupSize;

            cardName.text = info.Name;

            if (!string.IsNullOrEmpty(info.MediumAssetPath))
            {
                // The UnitCard cache is released before loading, so an earlier card image under
                // that key is dropped. If the path is empty, the image keeps whatever texture it
                // had.
                ResourceManager.UnloadCache(ResourceCacheKey.UnitCard);
                ResourceManager.LoadAsync<Texture2D>(info.MediumAssetPath, ResourceCacheKey.UnitCard, path =>
                {
                    // Once the load completes, the texture is fetched synchronously from the same
                    // cache key.
                    cardImage.texture = ResourceManager.GetSync<Texture2D>(info.MediumAssetPath, ResourceCacheKey.UnitCard);
                });
            }

            lv.text = info.Lv.ToString();

            // Both calls read this.info, so they must run after it is assigned above.
            SetEvolutionIcon();
            SetRarity();

            // ExpRate goes straight into the slider, so its meaning depends on the slider's min
            // and max.
            expGauge.value = info.ExpRate;

            if (info.IsYokai)
            {
                InitializeYokaiParam(info);
            }
            else
            {
                InitializeStudentParam(info);
            }
        }

        /// <summary>
        /// カードをLongPressしたときの動作
        /// </summary>
        public void OnLongTap()
        {
            // A card that is not a yokai is passed as a student.
            CardViewerParts.Show(info.LargeAssetPath, info.Rarity, info.IsEvolution, !info.IsYokai);
        }

        void InitializeStudentParam(CardStatusInfo info)
        {
            paramComponents[4].Root.SetActive(true);
            paramComponents[5].Root.SetActive(true);
            SetParam(paramComponents[0], ParamType.Cost, info.Cost);
            SetParam(paramComponents[1], ParamType.LimitBreakCount, info.LimitBreakCount);
            SetParam(paramComponents[2], ParamType.Offense, info.Offense);
            SetParam(paramComponents[3], ParamType.Defence, info.Defence);
            SetParam(paramComponents[4], ParamType.Hp, info.Hp);
            SetParam(paramComponents[5], ParamType.Intimacy, info.Intimacy);
        }

        void InitializeYokaiParam(CardStatusInfo info)
        {
            // Yokai cards hide the HP and trust rows, and rows 0 to 3 are filled as for students.
            paramComponents[4].Root.SetActive(false);
            paramComponents[5].Root.SetActive(false);
            SetParam(paramComponents[0], ParamType.Cost, info.Cost);
            SetParam(paramComponents[1], ParamType.LimitBreakCount, info.LimitBreakCount);
            SetParam(paramComponents[2], ParamType.Offense, info.Offense);
            SetParam(paramComponents[3], ParamType.Defence, info.Defence);
        }

        /// <summary>
        /// ParamComponent is a struct passed by value, but its fields are object references, so the
        /// changes reach the scene objects.
        /// </summary>
        void SetParam(ParamComponent component, ParamType type, int paramValue)
        {
            component.Root.SetActive(true);
            component.Label.DicKey = GetLabelKey(type);
            component.Value.text = paramValue.ToString();
        }

        static string GetLabelKey(ParamType type)
        {
            switch (type)
            {
                case ParamType.Cost:
                    return "UI_PARAM_COST";
                case ParamType.Offense:
                    return "UI_PARAM_ATTACK";
                case ParamType.Defence:
                    return "UI_PARAM_DEFENSE";
                case ParamType.Hp:
                    return "UI_PARAM_STATUS_HP";
                case ParamType.LimitBreakCount:
                    return "UI_PARAM_LIMIT_BREAK_COUNT";
                case ParamType.Intimacy:
                    return "UI_PARAM_TRUST";
            }
            // This is reached only for a ParamType without a case, which gets an empty key.
            return string.Empty;
        }

        /// <summary>
        /// レア度の設定
        /// </summary>
        void SetRarity()
        {
            if (rarities == null)
            {
                return;
            }
            for (int i = 0; i < rarities.Length; i++)
            {
                // Star i is shown when i is below Rarity. Example: Rarity 3 with 5 stars shows
                // stars 0 to 2. A rarity of 0 or less hides all stars.
                rarities[i].SetActive(i < info.Rarity);
            }
        }

        /// <summary>
        /// 進化アイコンの設定
        /// </summary>
        void SetEvolutionIcon()
        {
            evolutionIcon.gameObject.SetActive(info.IsEvolution);
            if (info.IsEvolution)
            {
                // This uses the medium icon path, with a non-yokai card counted as a student.
                var path = PathUtil.GetMediumEvolutionIconPath(info.Rarity, !info.IsYokai);
                ResourceManager.GetAsync<Sprite>(path, ResourceCacheKey.Common, res =>
                {
                    evolutionIcon.sprite = res;
                });
            }
        }
    }
}

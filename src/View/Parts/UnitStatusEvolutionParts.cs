/*
 * Fills the evolution section of a unit status view from a card's status info, its list of
 * required items and an optional level warning. Initialize must run before OnLongTap, which reads
 * the stored info to open a popup with the card's status and skills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
    /// <summary>
    /// ユニットステータス画面の進化パーツ
    /// </summary>
    public class UnitStatusEvolutionParts : MonoBehaviour
    {
        [Serializable]
        public struct ItemComponent
        {
            public GameObject Root;
            public BasicText NameText;
            public BasicText AmountText;
            public BasicText RequiredCountText;
            public Image Thumbnail;
        }
        
        [SerializeField]
        private BasicText cardName;
        [SerializeField]
        private CardSmallParts cardParts;
        [SerializeField]
        private BasicText lv;
        [SerializeField]
        private BasicSlider expGauge;
        [SerializeField]
        private ItemComponent[] itemComponents;
        [SerializeField]
        private BasicText lvWarningText;
        [SerializeField]
        private BasicButton cardButton;

        private CardStatusInfo info;

        // The editor wired a long tap on the card's button to OnLongTap.
        void Awake() { cardButton.LongTapHandler.AddListener(OnLongTap); }
        
        public void Initialize(CardStatusInfo info, IList<UnitEvolutionItemInfo> items, string lvWarning)
        {
            this.info = info;
            cardName.text = info.Name;
            cardParts.Setup(info.AssetPath, info.Rarity, info.IsEvolution, !info.IsYokai);
            lv.text = info.Lv.ToString();
            lv.ColorType = FontColorType.DeepBlack;
            expGauge.value = info.ExpRate;
            for(int i = 0; i < itemComponents.Length; i++)
            {
                // The struct is copied, but its fields refer to scene objects, so the writes below
                // still update them.
                var parts = itemComponents[i];
                // Rows beyond items.Count are hidden, and items beyond the number of rows are not
                // shown.
                if(i < items.Count)
                {
                    parts.Root.SetActive(true);
                    var item = items[i];
                    parts.NameText.text = item.Name;
                    parts.AmountText.text = item.Amount;
                    parts.AmountText.ColorType = (item.IsNotEnoughCount ? FontColorType.Red : FontColorType.Black);
                    // A shortfall shows the amount in red with a white effect colour, otherwise
                    // black with a black effect; in both cases the effect colour has half alpha.
                    var color = item.IsNotEnoughCount ? Color.white : FontColorType.Black.ConvertToColor();
                    color.a = 0.5f;
                    parts.AmountText.EffectColor = color;
                    parts.RequiredCountText.text = item.RequiredCount;
                    parts.Thumbnail.sprite = ResourceManager.GetSync<Sprite>(item.AssetPath, ScreenManager.CurrentScreen.CacheKey);
                }
                else
                {
                    parts.Root.SetActive(false);
                }
            }

            // A null or empty warning hides the text; otherwise the text is shown with that
            // message.
            var isLvRestrict = !string.IsNullOrEmpty(lvWarning);
            lvWarningText.gameObject.SetActive(isLvRestrict);
            if (isLvRestrict)
            {
                lvWarningText.text = lvWarning;
            }
        }

        public void OnLongTap()
        {
            // Empty card info opens no popup.
            if(info.IsEmpty)
            {
                return;
            }
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new CardStatusContent(info), new CardSkillListContent(info.Skills));
        }
    }
}

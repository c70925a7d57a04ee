/*
 * Shows one character's card album as a carousel and lets the player pick a card to use as the
 * icon. A Preloader builds the AlbumModel from the character id and the yokai flag, then loads the
 * background and the model's bundles. OnPreactive takes that model, and Initialize fills the
 * carousel through CellProvider. Selecting a card goes to the model and toggles the icon button,
 * and the long-tap callback opens the card's status and skill popups. Leaving the screen or scene
 * waits for the model's DecideIconCard callback before the move runs.
 */
using System;
using UnityEngine;

using Product.View.Model;
using Product.View.Parts;
using Product.UI.Component;

namespace Product.View.Screen
{
    public class AlbumScreen : BaseScreen
    {
        [SerializeField]
        DraggableCarousel cardList;
        [SerializeField]
        BasicButton iconSettingButton;
        [SerializeField]
        GameObject intimacyPlateObj;
        [SerializeField]
        BasicText intimacyPlateText;
        [SerializeField]
        BasicButton backButton;
        [SerializeField]
        BasicButton infoButton;

        AlbumModel model;

        public class Preloader : IPreload
        {
            public AlbumModel Model { get; private set; }
            public Preloader(int characterMId, bool isYokai)
            {
                this.Model = new AlbumModel(characterMId, isYokai);
            }

            int count = 0;
            int total = 0;
            /// <summary>
            /// Before Load runs, both counters are zero, so Done is already true. After Load it
            /// holds once the background and every bundle path have reported back; for example, 3
            /// bundle paths give a total of 4.
            /// </summary>
            public bool Done { get { return count == total; } }

            public void Load()
            {
                count = 0;
                total = 1;

                // bg
                ResourceManager.LoadAsync<Texture2D>("bg001|album_bg", ScreenManager.CurrentScreen.CacheKey, _ => { count++; });

                // One count per bundle path, so the batch load's callback has to fire once per
                // path for count to reach total.
                total += this.Model.BundlePaths.Length;
                ResourceManager.LoadAsync(this.Model.BundlePaths, ScreenManager.CurrentScreen.CacheKey, _ => { count++; });
             }
        }

        public override void OnPreactive()
        {
            model = ((Preloader)Preload).Model;
            Initialize();
        }

        public override void OnPredisactive()
        {
            base.OnPredisactive();
        }

        /// <summary>
        /// Puts the icon button back to its enabled, non-gray look and empties the carousel;
        /// Initialize disables and grays it again on the next activation.
        /// </summary>
        public override void OnDisactive()
        {
            this.iconSettingButton.IsEnabled = true;
            this.iconSettingButton.IsGray = false;
            this.cardList.Clear();
        }

        /// <summary>
        /// If the screen was never given a model, the move runs at once. Otherwise the model
        /// decides the icon card first, with the loading indicator covering the wait, and the move
        /// runs inside the callback before the indicator is hidden.
        /// </summary>
        public override void OnLeaveScene(Action moveSceneAction)
        {
            if (this.model == null)
            {
                moveSceneAction.SafeInvoke();
                return;
            }

            ScreenManager.ShowLoadingIndicator(true);
            this.model.DecideIconCard(delegate
            {
                moveSceneAction();
                ScreenManager.HideLoadingIndicator();
            });
        }

        /// <summary>
        /// Same flow as OnLeaveScene, for moves between screens.
        /// </summary>
        public override void OnLeaveScreen(Action moveScreenAction)
        {
            if (this.model == null)
            {
                moveScreenAction.SafeInvoke();
                return;
            }

            ScreenManager.ShowLoadingIndicator(true);
            this.model.DecideIconCard(delegate
            {
                moveScreenAction();
                ScreenManager.HideLoadingIndicator();
            });
        }

        // The editor wired the icon setting, back and info buttons to their OnClick handlers.
        void Awake() { iconSettingButton.ClickHandler.AddListener(OnClickIconSetting); backButton.ClickHandler.AddListener(OnClickBack); infoButton.ClickHandler.AddListener(OnClickInfo); }

        public void OnClickBack()
        {
            ScreenManager.BackScreen();
        }

        /// <summary>
        /// Only updates the model's choice; the DecideIconCard call to the model is made when
        /// leaving, in OnLeaveScene or OnLeaveScreen.
        /// </summary>
        public void OnClickIconSetting()
        {
            this.model.UpdateIconCard();
        }

        public void OnClickInfo()
        {
            var content = new NotificationContent(model.GetInformation());
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, content);
        }

        void Initialize()
        {
            ScreenManager.AddBackground("bg001|album_bg", CacheKey);

            // Stays disabled and gray until OnSelectedCard sees a card that is not already the
            // icon card.
            this.iconSettingButton.IsEnabled = false;
            this.iconSettingButton.IsGray = true;

            this.cardList.Provider = new CellProvider(this.model.AlbumCardList, OnSelectedCard, OnShowCardStatus);
            cardList.Populate(0);

            string intimacyText = model.GetIntimacyText();
            // The intimacy plate is hidden when the model returns null or an empty string.
            intimacyPlateObj.SetActive(!string.IsNullOrEmpty(intimacyText));
            intimacyPlateText.text = intimacyText;
        }

        void OnSelectedCard(AlbumListCardInfo info)
        {
            // Selecting the card that is already the icon leaves the button disabled and gray; any
            // other card enables it.
            this.iconSettingButton.IsEnabled = !info.IsIconCard;
            this.iconSettingButton.IsGray = info.IsIconCard;

            this.model.SelectCard(info);
        }

        void OnShowCardStatus(AlbumListCardInfo info)
        {
            CardStatusInfo statusInfo = model.GetStatusInfo(info.CardMId);
            var view1 = new CardStatusContent(statusInfo);
            var view2 = new CardSkillListContent(statusInfo.Skills);
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, view1, view2);
        }

        /// <summary>
        /// Feeds the carousel from a two-dimensional card table. Each carousel cell is one
        /// first-dimension row, and AlbumGridParts receives the whole table plus the row index to
        /// draw it.
        /// </summary>
        class CellProvider : ICarouselProvider
        {
            static readonly Vector2 CellSize = new Vector2(640, 500);

            readonly AlbumListCardInfo[,] infoList;
            readonly Action<AlbumListCardInfo> onClickCard;
            readonly Action<AlbumListCardInfo> onLongTapCard;

            /// <summary>
            /// Number of rows; for example, a [4,3] table gives 4 carousel cells.
            /// </summary>
            public int Len { get { return this.infoList.GetLength(0); } }
            public Vector2 Size { get { return CellSize; } }

            public CellProvider(AlbumListCardInfo[,] infoList, Action<AlbumListCardInfo> onClickCard, Action<AlbumListCardInfo> onLongTapCard)
            {
                this.infoList = infoList;
                this.onClickCard = onClickCard;
                this.onLongTapCard = onLongTapCard;
            }

            public CanvasGroup GetCell(int index)
            {
                // Out-of-range indices yield null instead of a cell.
                if (index < 0 || this.Len <= index)
                {
                    return null;
                }
                
                var obj = ResourceManager.GetSync<GameObject>("Parts/Album/AlbumGridParts", ScreenManager.CurrentScreen.CacheKey);
                var parts = obj.GetComponent<AlbumGridParts>();
                parts.ResetView(index, this.infoList, this.onClickCard, this.onLongTapCard);
                return parts.CachedCanvasGroup;
            }

            public void ReturnCell(GameObject cell)
            {
                // Clears the grid's view before handing the object back to the recycle pool.
                cell.GetComponent<AlbumGridParts>().Clear();
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}

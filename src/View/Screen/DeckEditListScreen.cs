/*
 * Edits the members of one deck: a status panel shows the deck's student or yokai slots, and a
 * unit list offers cards to place, remove or save. The Preloader creates the DeckEditModel for the
 * chosen deck index and loads the background, unit UI, thumbnails, card bundles and the unit
 * list's own assets. Initialize takes both parts from the resource manager, and OnDisactive
 * returns them to the recycle pool. Tab changes switch the model's view mode, and every selection
 * goes through the model and then UpdateView, which reads mode, state and counts back from the
 * model. Leaving the screen or scene is routed through ShowConfirmPopupIfNeed with the pending
 * move.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Product.View.Model;
using Product.View.Parts;
using Product.UI.Component;
using Product.UI.Exclusive;

namespace Product.View.Screen
{
    public partial class DeckEditListScreen : BaseScreen
    {
        [SerializeField]
        Transform statusRoot;
        [SerializeField]
        Transform unitListRoot;

        /// <summary>
        /// Both parts are taken in Initialize and set back to null in OnDisactive; OnChangePage
        /// uses a null statusParts to ignore tab events while the screen is inactive.
        /// </summary>
        DeckEditStatusParts statusParts;
        UnitListParts unitListParts;

        DeckEditModel model;
        ExclusiveInfo lockInfo;

        [SerializeField]
        BasicTab characterTab;
        [SerializeField]
        BasicButton backButton;

        void Awake()
        {
            // The lock belongs to the NOT_ESCAPE exclusive group and is held only while a
            // selection voice loads, in UpdateViewAfterSelectedCard.
            this.lockInfo = new ExclusiveInfo(this);
            this.lockInfo.TargetGroup = ExclusiveGroup.NOT_ESCAPE;
            this.lockInfo.LockTime = -1f;
            // The editor wired the tab's page change to OnChangePage and the back button to OnBackButton.
            characterTab.ChangePageHandler.AddListener(OnChangePage); backButton.ClickHandler.AddListener(OnBackButton);
        }

        public class Preloader : IPreload
        {
            public DeckEditModel Model { get; private set; }
            private int selectedDeckIndex;

            /// <summary>
            /// Uses the deck index currently selected in the top screen's model.
            /// </summary>
            public Preloader(DeckTopModel model) : this(model.SelectedDeckIndex.Value) { }

            public Preloader(int selectedDeckIndex)
            {
                this.selectedDeckIndex = selectedDeckIndex;
            }
            int total = 0;
            int count = 0;
            public bool Done { get { return total == count; } }

            public void Load()
            {
                // The model is built here rather than in the constructor, so Model stays null
                // until Load runs.
                this.Model = new DeckEditModel(false, selectedDeckIndex);
                // Two fixed loads (blurred background and unit UI) plus one per thumbnail and per
                // card bundle. For example, 5 thumbnails and 10 card bundles make 17 before
                // UnitListParts.Preload adds its own share through the ref argument.
                total = 2;
                count = 0;

                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ScreenManager.CurrentScreen.CacheKey, _ => { count++; });
                ResourceManager.LoadAsync("ui_unit", ScreenManager.CurrentScreen.CacheKey, path => { count++; });

                var thumbnails = PathUtil.GetThumbnailBundlePaths();
                total += thumbnails.Length;
                ResourceManager.LoadAsync(thumbnails, ScreenManager.CurrentScreen.CacheKey, _ => { count++; });

                var cardBundles = this.Model.GetCardAssetBundlePath();
                total += cardBundles.Length;
                ResourceManager.LoadAsync(cardBundles, ScreenManager.CurrentScreen.CacheKey, _ => { count++; });
                
                UnitListParts.Preload(ref total, () => { count++; });
            }
        }

        public override void OnPreactive()
        {
            base.OnPreactive();

            ScreenManager.AddBackground("bg001|bg_blur", CacheKey);

            this.model = ((Preloader)Preload).Model;
            this.Initialize();
        }

        public override void OnPredisactive()
        {
            base.OnPredisactive();
            // Stops any voice started by a card selection before the screen goes away.
            SoundManager.StopCurrentVoice(false);
        }

        public override void OnDisactive()
        {
            base.OnDisactive();

            // Each part goes back to the recycle pool and is nulled, so a second deactivation
            // skips it and OnChangePage ignores later tab events.
            if (this.statusParts != null)
            {
                ResourceManager.ReturnRecyclePool(this.statusParts.gameObject);
                this.statusParts = null;
            }

            if (this.unitListParts != null)
            {
                ResourceManager.ReturnRecyclePool(this.unitListParts.gameObject);
                this.unitListParts = null;
            }
        }

        public override void OnLeaveScreen(Action moveScreenAction)
        {
            this.ShowConfirmPopupIfNeed(moveScreenAction);
        }

        public override void OnLeaveScene(Action moveSceneAction)
        {
            this.ShowConfirmPopupIfNeed(moveSceneAction);
        }

        public void OnChangePage(int page)
        {
            if (this.statusParts == null)
            {
                return;
            }

            // Page 0 is the student tab and page 1 the yokai tab; any other page keeps the current
            // mode but still stops the voice and rebuilds the list.
            switch (page)
            {
                case 0:
                    this.model.EditViewMode.Value = DeckEditModel.ViewMode.Student;
                    break;
                case 1:
                    this.model.EditViewMode.Value = DeckEditModel.ViewMode.Yokai;
                    break;
            }

            SoundManager.StopCurrentVoice(false);
            UpdateView(true);
        }

        public void OnBackButton()
        {
            ScreenManager.BackScreen();
        }

        void OnSaveButton()
        {
            SaveDeck(delegate
            {
                ScreenManager.BackScreen();
            });
        }

        void Initialize()
        {
            var statusPartsObj = ResourceManager.GetSync<GameObject>("Parts/Deck/DeckEditStatusParts", CacheKey);
            var statusTransform = statusPartsObj.transform;
            // Parents under statusRoot without keeping world position, then resets scale, rotation
            // and anchored position, so the panel sits at the root's origin whatever transform the
            // pooled object had before.
            statusTransform.SetParent(this.statusRoot, false);
            statusTransform.localScale = Vector3.one;
            statusTransform.localRotation = Quaternion.identity;
            (statusTransform as RectTransform).anchoredPosition = Vector2.zero;

            statusParts = statusPartsObj.GetComponent<DeckEditStatusParts>();
            statusParts.Initialize(OnSelectedDeckCard);

            this.unitListParts = ResourceManager.GetSync<GameObject>("Parts/Unit/UnitListParts", CacheKey).GetComponent<UnitListParts>();

            // Opens on the first tab; UpdateView then draws whichever view mode the model holds.
            this.characterTab.SetActive(0, true);
            UpdateView(true);
        }

        void UpdateView(bool isRefreshList)
        {
            switch (model.EditViewMode.Value)
            {
                case DeckEditModel.ViewMode.Student:
                    statusParts.SetupStudents(model.DeckInfo, model.State);
                    break;
                case DeckEditModel.ViewMode.Yokai:
                    statusParts.SetupYokais(model.DeckInfo, model.State);
                    break;
                default:
                    break;
            }

            // A full refresh re-initializes the unit list with this screen's callbacks and the
            // model's card list and filter info. Otherwise only the params, info text and frame
            // below are updated.
            if (isRefreshList)
            {
                this.unitListParts.Initialize(unitListRoot, model.SelectConditionInfo, _ => model.GetCardList(), UnitListParts.ViewMode.DeckEdit, null, OnSelectedListCard, OnValidateSelectCard, null, null, OnSaveButton, OnRemoveDeckCard);
                this.unitListParts.OpenImmediate();
                // The three flags are: student mode, whether removing is allowed, and whether the
                // model's state is SelectedRemoveCard.
                this.unitListParts.Refresh(this.model.EditViewMode.Value == DeckEditModel.ViewMode.Student, model.IsEnableRemoveButton, this.model.State == DeckEditModel.SelectedState.SelectedRemoveCard);
            }
            
            statusParts.UpdateParams(model.DeckInfo, model.SelectedDeckCost);
            this.unitListParts.UpdateInfoText(model.UnitCount, string.Empty, string.Empty);
            statusParts.UpdateFrame(model.SelectedStatusPartsIndex, model.EditViewMode.Value == DeckEditModel.ViewMode.Yokai, model.IsMainCardSelected);
        }

        /// <summary>
        /// Accepts every selection; what a selection does is left to the model in SelectedListCard.
        /// </summary>
        bool OnValidateSelectCard(List<UnitListInfo> selectedCards)
        {
            return true;
        }

        void OnSelectedListCard(List<UnitListInfo> selectedCards)
        {
            var res = model.SelectedListCard(selectedCards);
            UpdateViewAfterSelectedCard(res);
        }

        void OnSelectedDeckCard(DeckCardInfo info)
        {
            var res = model.SelectedDeckCard(info);
            UpdateViewAfterSelectedCard(res);
        }

        /// <summary>
        /// A non-empty voice path locks the screen, loads the voice, plays it and then unlocks. The
        /// view is updated right away, without waiting for the voice.
        /// </summary>
        void UpdateViewAfterSelectedCard(DeckEditModel.SelectCardResponse res)
        {
            if (!string.IsNullOrEmpty(res.VoicePath))
            {
                this.lockInfo.Lock();
                ResourceManager.LoadAsync(res.VoicePath, CacheKey, path => {
                    SoundManager.PlayVoice(res.VoicePath, CacheKey);
                    this.lockInfo.Unlock();
                });
            }

            UpdateView(res.IsNeedRefreshList);
        }

        void OnRemoveDeckCard()
        {
            model.RemoveDeckCard();
            UpdateView(true);
        }

        /// <summary>
        /// Shows the loading indicator while the model saves via ChangeDeck, hides it in the
        /// callback, then runs the caller's action. OnSaveButton passes BackScreen, so the screen
        /// is left only after the save returns.
        /// </summary>
        void SaveDeck(Action callback)
        {
            ScreenManager.ShowLoadingIndicator(true);
            model.ChangeDeck(
                delegate
                {
                    ScreenManager.HideLoadingIndicator();
                    callback.SafeInvoke();
                }
            );
        }
    }
}

/*
 * Edits a set of guild search conditions: two mood types, auto approval, favourite character,
 * character existence, sort order and whether full guilds are included. ResetView stores the
 * conditions and the callback. Each button opens a selection popup and each toggle writes straight
 * into the conditions, after which UpdateView redraws every label and toggle from them. The search
 * button passes the edited conditions to the callback.
 */
using System;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;


namespace Product.View.Parts
{
    public class GuildConditionSearchParts : GuildSearchBaseParts
    {
        [SerializeField]
        private BasicText moodType1 = null;
        [SerializeField]
        private BasicText moodType2 = null;
        /// <summary>
        /// Its on state is the inverse of AutoApproval.
        /// </summary>
        [SerializeField]
        private BasicToggle autoApproval = null;
        [SerializeField]
        private BasicText favoriteCharacter = null;
        [SerializeField]
        private BasicToggle isExist = null;
        [SerializeField]
        private BasicText sort = null;
        [SerializeField]
        private BasicToggle isIncludeFullMember = null;
        [SerializeField]
        private BasicButton moodType1Button = null, moodType2Button = null, favoriteCharacterButton = null, sortButton = null, searchButton = null;
        

        /// <summary>
        /// Every handler reads and writes this, so ResetView must set it before any button or
        /// toggle is used.
        /// </summary>
        private GuildSeachInfo info;
        private Action<GuildSeachInfo> searchAction;


        // The editor wired the mood, favourite character, sort and search buttons and the three toggles to the handlers below.
        private void Awake()
        {
            moodType1Button.ClickHandler.AddListener(OnClickMoodType1);
            moodType2Button.ClickHandler.AddListener(OnClickMoodType2);
            favoriteCharacterButton.ClickHandler.AddListener(OnClickFavoriteCharacter);
            sortButton.ClickHandler.AddListener(OnClickSort);
            searchButton.ClickHandler.AddListener(OnClickSearch);
            autoApproval.onValueChanged.AddListener(OnChangeApproval);
            isExist.onValueChanged.AddListener(OnChangeIsExist);
            isIncludeFullMember.onValueChanged.AddListener(OnChangeIsInclude);
        }

        public void OnClickMoodType1()
        {
            // The popup leaves out the mood already chosen for the second slot, so the two slots
            // cannot hold the same mood unless that mood is None.
            ShowMoodTypeSelectPopup(info.MoodType1, info.MoodType2, v => info.MoodType1 = v);
        }

        public void OnClickMoodType2()
        {
            ShowMoodTypeSelectPopup(info.MoodType2, info.MoodType1, v => info.MoodType2 = v);
        }

        public void OnChangeApproval(bool approval)
        {
            // Inverted: switching the toggle on stores AutoApproval as false.
            info.AutoApproval = !approval;
            UpdateView();
        }

        public void OnClickFavoriteCharacter()
        {
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None,
                new CharacterSelectInfoContent("UI_TITLE_FAVORITE_CHARACTER", info.Characters, info.FavoriteCharacter,
                    v =>
                    {
                        // A null selection clears the favourite character id.
                        info.FavoriteCharacterMId = v?.Id;
                        UpdateView();
                    })
            );
        }

        public void OnChangeIsExist(bool exist)
        {
            info.IsExistCharacter = exist;
            UpdateView();
        }

        public void OnClickSort()
        {
            // The sort popup lists every GuildSearchSortType value, labelled by its name key, and
            // casts the chosen value back to the enum.
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None,
                new EnumSelectInfoContent("UI_TITLE_GROUP_SORT", typeof(GuildSearchSortType), info.SortType,
                    v => ((GuildSearchSortType) v).GetNameKey(),
                    v =>
                    {
                        info.SortType = (GuildSearchSortType) v;
                        UpdateView();
                    })
            );
        }

        public void OnChangeIsInclude(bool include)
        {
            info.IsIncludeFullMember = include;
            UpdateView();
        }

        public void OnClickSearch()
        {
            // Sends the current conditions, including every edit made since ResetView.
            searchAction.SafeInvoke(info);
        }


        public void ResetView(GuildSeachInfo info, Action<GuildSeachInfo> searchAction)
        {
            this.info = info;
            this.searchAction = searchAction;

            // Set with ForceSetIsOn before UpdateView assigns isOn again below.
            autoApproval.ForceSetIsOn(!info.AutoApproval);
            isExist.ForceSetIsOn(info.IsExistCharacter);

            UpdateView();
        }

        /// <summary>
        /// Rewrites every label and toggle from info, so after any single change the whole view
        /// matches the conditions.
        /// </summary>
        private void UpdateView()
        {
            moodType1.DicKey = info.MoodType1.GetNameKey();
            moodType2.DicKey = info.MoodType2.GetNameKey();
            // Uses the same inversion as OnChangeApproval.
            autoApproval.isOn = !info.AutoApproval;
            favoriteCharacter.text = info.FavoriteCharacterName;
            isExist.isOn = info.IsExistCharacter;
            sort.DicKey = info.SortType.GetNameKey();
            isIncludeFullMember.isOn = info.IsIncludeFullMember;
        }

        private void ShowMoodTypeSelectPopup(GuildMoodType current, GuildMoodType otherSelected, Action<GuildMoodType> onDecide)
        {
            // None is never excluded; any other mood in the other slot becomes the one value not
            // offered. For example, when MoodType2 is set, opening slot 1 leaves that value out.
            Enum exclusive = otherSelected == GuildMoodType.None ? null : (Enum) otherSelected;
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None,
                new EnumSelectInfoContent("UI_TITLE_GROUP_MOOD", typeof(GuildMoodType), current, exclusive, v => ((GuildMoodType) v).GetNameKey(),
                    v =>
                    {
                        onDecide.SafeInvoke((GuildMoodType) v);
                        UpdateView();
                    })
            );
        }
    }
}

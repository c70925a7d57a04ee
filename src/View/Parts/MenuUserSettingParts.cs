/*
 * Drives a user profile settings panel. Initialize copies the profile model into the name, message
 * and tag fields, stores the callbacks, and fills a favorite character list one frame later. Edits
 * flow back into the model in two ways: the handle after the at sign and the message are written
 * directly, while first and last names go through a story-name validation callback. The tag and
 * icon buttons open selection popups that report each pick to the caller. Closing the tag popup
 * refreshes the tag text and, when the new-tag badge is showing, marks tags read through an
 * asynchronous callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Screen;

namespace Product.View.Parts
{
    public class MenuUserSettingParts : MonoBehaviour
    {
        [SerializeField] private Image iconThumbnail;
        [SerializeField] private BasicText userNameText;
        [SerializeField] private BasicInput nameAfterAtInput;
        [SerializeField] private BasicInput firstNameInput;
        [SerializeField] private BasicInput lastNameInput;
        [SerializeField] private BasicInput messageInput;
        [SerializeField] private FixedSizeFitList favoriteCharaList;
        [SerializeField] private BasicText tagText;
        [SerializeField] private GameObject newTagBadge;
        [SerializeField] private BasicButton tagChangeButton;
        [SerializeField] private BasicButton iconChangeButton;

        private MenuUserSettingInfo info;
        private Action<string, string> onValidateStoryName;
        private Action<MenuUserProfileSelectableCharacterInfo> onSelectedIconCharacter;
        private Action<MenuUserProfileTagSelectableInfo> onSelectedTag;
        private Action<Action> onReadNewTag;

        // The editor wired the inputs' end of editing to the OnEditEnd handlers, the tag button to OnClickTagChange and the
        // icon button to OnClickIconChange.
        void Awake()
        {
            nameAfterAtInput.onEndEdit.AddListener(OnEditEndNameAfterAt); firstNameInput.onEndEdit.AddListener(OnEditEndFirstName);
            lastNameInput.onEndEdit.AddListener(OnEditEndLastName); messageInput.onEndEdit.AddListener(OnEditEndMessage);
            tagChangeButton.ClickHandler.AddListener(OnClickTagChange); iconChangeButton.ClickHandler.AddListener(OnClickIconChange);
        }

        /// <summary>
        /// onSelectedCharacter is not kept in a field; it goes only to the favorite list's cell
        /// provider, so it is how taps on favorite cells are reported.
        /// </summary>
        public void Initialize(MenuUserSettingInfo info
            , Action<string, string> onValidateStoryName
            , Action<MenuUserProfileSelectableCharacterInfo> onSelectedIconCharacter
            , Action<MenuUserProfileSelectableCharacterInfo> onSelectedCharacter
            , Action<MenuUserProfileTagSelectableInfo> onSelectedTag
            , Action<Action> onReadNewTag)
        {
            this.info = info;
            this.onValidateStoryName = onValidateStoryName;
            this.onSelectedIconCharacter = onSelectedIconCharacter;
            this.onSelectedTag = onSelectedTag;
            this.onReadNewTag = onReadNewTag;
            this.userNameText.text = info.UserName;
            this.nameAfterAtInput.text = info.UserNameAfterAt;
            this.firstNameInput.text = info.FirstName;
            this.lastNameInput.text = info.LastName;
            this.messageInput.text = info.Message;
            this.favoriteCharaList.Provider = new CellProvider(info.FavoriteCharacterInfos, onSelectedCharacter);
            tagText.text = info.Tag;
            UpdateNewTagBadge();
            StartCoroutine(PopulateList());
        }

        public void UpdateIcon()
        {
            // Loads the sprite synchronously from info.IconAssetPath under the current screen's
            // cache key; Initialize does not set the thumbnail, so this must be called separately.
            this.iconThumbnail.sprite =
                ResourceManager.GetSync<Sprite>(info.IconAssetPath, ScreenManager.CurrentScreen.CacheKey);
        }

        public void OnClickIconChange()
        {
            // Reports the current icon character first, before the popup opens; this is null when
            // no entry is flagged IsCurrentSetting.
            onSelectedIconCharacter.SafeInvoke(info.IconCharacterInfos.FirstOrDefault(c => c.IsCurrentSetting));
            // Holds the last character picked in the popup; the album button callback navigates
            // with this value, so it is still null if nothing was picked.
            MenuUserProfileCharacterInfo selectedCharacter = null;
            MenuProfileElementSelectParts.Show("UI_TITLE_ICON_SETTINGS", "UI_BUTTON_GO_ALBUM", info.IconCharacterInfos,
                character =>
                {
                    onSelectedIconCharacter.SafeInvoke(character);
                    selectedCharacter = character;
                },
                () => OnSelectIconCharacter(selectedCharacter)
            );
        }

        public void OnClickTagChange()
        {
            MenuProfileTagListParts.Show(
                this.info.Tags
                , this.onSelectedTag
                , this.info.UpdateTags
                , () =>
                {
                    // Runs on every close of the tag popup, whether by OK or by cancel, and
                    // redraws the tag text from the model.
                    tagText.text = info.Tag;
                    // onReadNewTag is called only while the badge is showing; the loading
                    // indicator stays up until its completion callback marks tags read in the
                    // model, updates the badge and restores the header.
                    if (newTagBadge.activeSelf)
                    {
                        ScreenManager.ShowLoadingIndicator(true);
                        onReadNewTag.SafeInvoke(() =>
                        {
                            info.ReadTags();
                            UpdateNewTagBadge();
                            ScreenManager.ShowHeader();
                            ScreenManager.HideLoadingIndicator();
                        });
                    }
                });
        }

        public void OnEditEndNameAfterAt(string rawText)
        {
            // Copies the input's current text into the model rather than using rawText.
            info.UserNameAfterAt = this.nameAfterAtInput.text;
        }

        public void OnEditEndFirstName(string rawText)
        {
            // Validates the new first name together with the stored last name; one frame later the
            // field is overwritten with info.FirstName as read right after the callback returns,
            // so the edit stays visible only if the callback stored it in the model.
            onValidateStoryName.SafeInvoke(this.firstNameInput.text, info.LastName);
            StartCoroutine(UpdateText(this.firstNameInput, info.FirstName));
        }

        public void OnEditEndLastName(string rawText)
        {
            // Same as the first-name handler: the edited last name is paired with the stored first
            // name, and the field is reset from info.LastName a frame later.
            onValidateStoryName.SafeInvoke(info.FirstName, this.lastNameInput.text);
            StartCoroutine(UpdateText(this.lastNameInput, info.LastName));
        }

        public void OnEditEndMessage(string rawText)
        {
            info.Message = this.messageInput.text;
        }

        private IEnumerator UpdateText(BasicInput input, string text)
        {
            // The text argument was read when the coroutine started, so a model change made after
            // that point is not shown; the one-frame wait means the text is set after the current
            // end-of-edit event has returned.
            yield return null;
            input.text = text;
        }

        private IEnumerator PopulateList()
        {
            yield return null;
            // Waits a frame, then starts the list at the first favorite flagged IsSelected; for
            // example, a selected favorite at position 2 of 5 gives Populate(2), and with none
            // selected the list starts at 0.
            var favorite = info.FavoriteCharacterInfos.FirstOrDefault(c => c.IsSelected);
            int index = favorite == null ? 0 : System.Array.IndexOf(info.FavoriteCharacterInfos, favorite);
            this.favoriteCharaList.Populate(index);
        }

        private void OnSelectIconCharacter(MenuUserProfileCharacterInfo selectedCharacter)
        {
            // Opens the album screen for the picked character, passing its Id and IsYokai flag to
            // the preloader.
            ScreenManager.AddScreenWithLoading(ScreenRoot.Content, new AlbumScreen.Preloader(selectedCharacter.Id, selectedCharacter.IsYokai), "Screen/AlbumScreen", ScreenManager.CurrentScreen.CacheKey);
        }

        private void UpdateNewTagBadge()
        {
            // The badge follows info.ExistNewTag as the model holds it at the moment of the call.
            this.newTagBadge.SetActive(info.ExistNewTag);
        }

        private class CellProvider : ICellProvider
        {
            private readonly MenuUserProfileSelectableCharacterInfo[] characters;
            private readonly Action<MenuUserProfileSelectableCharacterInfo> onSelectCharacter;

            /// <summary>
            /// Every favorite character cell is 186 by 294.
            /// </summary>
            private readonly Vector2 size = new Vector2(186, 294);

            public CellProvider(MenuUserProfileSelectableCharacterInfo[] characters,
                Action<MenuUserProfileSelectableCharacterInfo> onSelectCharacter)
            {
                this.characters = characters;
                this.onSelectCharacter = onSelectCharacter;
            }

            public int Len
            {
                get { return this.characters.Length; }
            }

            public Vector2 Size
            {
                get { return this.size; }
            }

            public RectTransform GetCell(int index)
            {
                // 不正なインデックスの場合はnullを返却
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                // Every index uses the same character prefab, loaded under the current screen's
                // cache key, and each cell is given the shared selection callback.
                var characterGo = ResourceManager.GetSync<GameObject>("Parts/Menu/MenuProfileCharacterParts",
                    ScreenManager.CurrentScreen.CacheKey);
                var character = characterGo.GetComponent<MenuProfileCharacterParts>();
                character.Setup(characters[index], this.onSelectCharacter);
                return character.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                // Clears the cell before returning it to the recycle pool.
                cell.GetComponent<MenuProfileCharacterParts>().Clear();
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}

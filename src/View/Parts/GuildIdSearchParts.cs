/*
 * Reads a guild ID from a text field, checks it, and asks a callback to look the guild up, passing
 * ShowGuild so the result can be displayed. ResetView stores the callbacks and hides the result
 * area, and Clear also empties the field.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;


namespace Product.View.Parts
{
    public class GuildIdSearchParts : GuildSearchBaseParts
    {
        [SerializeField]
        private BasicInput idInput = null;

        /// <summary>The prefab's search button, wired in the editor to OnClickSearch.</summary>
        [SerializeField]
        private BasicButton searchButton = null;

        private void Awake()
        {
            searchButton.ClickHandler.AddListener(OnClickSearch);
        }

        
        private Action<long, Action<GuildInfo>> searchAction;


        public void OnClickSearch()
        {
            // Empty input gets its own alert and no search is made.
            if (string.IsNullOrEmpty(idInput.text))
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_INPUT_CONTAINS_EMPTY");
                return;
            }

            long id;
            // Text that is not a whole number within long's range, such as "12a" or a twenty-digit
            // value, gets the not-found alert.
            if (!long.TryParse(idInput.text, out id))
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_GROUP_NOT_FOUND_WITH_ID");
                return;
            }

            // The callback decides when ShowGuild is called with the guild it found.
            searchAction.SafeInvoke(id, ShowGuild);
        }


        public void ResetView(Action<long, Action<GuildInfo>> searchAction, Action<GuildInfo> applyAction, Action<GuildInfo> joinAction, Action<GuildInfo> showGuildAction, bool isOnlySearch)
        {
            this.searchAction = searchAction;
            this.applyAction = applyAction;
            this.joinAction = joinAction;
            this.showGuildAction = showGuildAction;
            this.isOnlySearch = isOnlySearch;
            // Any earlier result stays hidden until a new search shows one.
            resultRoot.SetActive(false);
        }

        public override void Clear()
        {
            // The field is emptied before the base clearing runs.
            idInput.text = string.Empty;
            base.Clear();
        }
    }
}

/*
 * Configures the guild ID search for GuildSearchBase with its prefab path, size and description
 * key, passing the apply, join, show-guild and back actions and the search-only flag to the base.
 * After the prefab is initialized, the ID search callback and those actions are handed to the
 * parts' ResetView.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using UnityEngine;


namespace Product.View.Parts
{
    public class GuildIdSearch : GuildSearchBase
    {
        /// <summary>
        /// Takes the parsed ID and a callback that receives the guild that was found.
        /// </summary>
        private readonly Action<long, Action<GuildInfo>> searchAction;


        public GuildIdSearch(Transform parent, GameObject prevContent, Action<GuildInfo> applyAction, Action<GuildInfo> joinAction, Action<GuildInfo> showGuildAction, Action backAction, Action<long, Action<GuildInfo>> searchAction, bool isOnlySearch)
            : base(parent, prevContent, applyAction, joinAction, showGuildAction, backAction, isOnlySearch)
        {
            this.searchAction = searchAction;
        }


        public override string Path { get { return "Parts/Guild/GuildIdSearchParts"; } }
        public override Vector2 SizeDelta { get { return new Vector2(582f, 743f); } }
        public override string DescriptionKey { get { return "UI_DES_ID_SEARCH"; } }


        public override void OnInitialize(GameObject go)
        {
            // base.OnInitialize runs first; applyAction, joinAction, showGuildAction and
            // isOnlySearch are base members.
            base.OnInitialize(go);
            (parts as GuildIdSearchParts).ResetView(searchAction, applyAction, joinAction, showGuildAction, isOnlySearch);
        }
    }
}

/*
 * Configures the condition-based guild search for GuildSearchBase with its prefab path, size and
 * description key, passing no apply, join or show-guild action and isOnlySearch false. Once the
 * prefab is initialized, it hands the stored conditions and search callback to the parts'
 * ResetView.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using UnityEngine;


namespace Product.View.Parts
{
    public class GuildConditionSearch : GuildSearchBase
    {
        private readonly GuildSeachInfo searchInfo;
        private readonly Action<GuildSeachInfo> searchAction;


        public GuildConditionSearch(Transform parent, GameObject prevContent, Action backAction, GuildSeachInfo searchInfo, Action<GuildSeachInfo> searchAction)
            : base(parent, prevContent, null, null, null, backAction, false)
        {
            this.searchInfo = searchInfo;
            this.searchAction = searchAction;
        }


        public override string Path { get { return "Parts/Guild/GuildConditionSearchParts"; } }
        public override Vector2 SizeDelta { get { return new Vector2(600f, 734f); } }
        public override string DescriptionKey { get { return "UI_DES_CONDITIONAL_SEARCH"; } }


        public override void OnInitialize(GameObject go)
        {
            // base.OnInitialize runs first; the cast that follows expects the prefab at Path to
            // carry GuildConditionSearchParts.
            base.OnInitialize(go);
            (parts as GuildConditionSearchParts).ResetView(searchInfo, searchAction);
        }
    }
}

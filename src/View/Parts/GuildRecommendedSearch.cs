/*
 * Backable content for the recommended-guild panel. It names the prefab, size and description key,
 * and on initialisation passes its stored callbacks and the search callback to the panel's parts.
 */
using System;
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ギルド おすすめ表示部品ラッパー
	/// </summary>
	public class GuildRecommendedSearch : GuildSearchBase
	{
		private System.Action<System.Action<GuildInfo>> searchAction;

		public GuildRecommendedSearch(Transform parent,
			GameObject prevContent,
			Action<GuildInfo> applyAction,
			Action<GuildInfo> joinAction,
			Action<GuildInfo> showGuildAction,
			Action backAction,
			Action<System.Action<GuildInfo>> searchAction,
			bool isOnlySearch)
			: base(parent, prevContent, applyAction, joinAction, showGuildAction, backAction, isOnlySearch)
		{
			this.searchAction = searchAction;
		}

		public override string Path
		{
			get { return "Parts/Guild/GuildRecommendSearchParts"; }
		}

		public override Vector2 SizeDelta
		{
			get { return new Vector2(582f, 743); }
		}

		public override string DescriptionKey
		{
			get { return "UI_DES_RECOMMEND_SEARCH"; }
		}

		public override void OnInitialize(GameObject go)
		{
			// base.OnInitialize must run first because it fetches parts from go. The prefab at
			// Path must carry a GuildRecommendSearchParts, or the cast fails.
			base.OnInitialize(go);
            ((GuildRecommendSearchParts) parts).ResetView(searchAction, applyAction, joinAction, showGuildAction, isOnlySearch);
		}

	}
}

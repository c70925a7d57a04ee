/*
 * Backable content for conditional search results. It keeps the result array, names the prefab,
 * size and description key, and on initialisation hands the results and callbacks to the list
 * parts. base.OnInitialize must run before the cast, and the prefab must carry
 * GuildSearchResultListParts.
 */
using System;
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
	public class GuildSearchResultList : GuildSearchBase
	{
		private readonly GuildInfo[] results;

		public GuildSearchResultList(Transform parent,
			GameObject prevContent,
			GuildInfo[] results,
			Action<GuildInfo> applyAction,
			Action<GuildInfo> joinAction,
			Action<GuildInfo> showGuildAction,
			Action backAction,
			bool isOnlySearch)
			: base(parent, prevContent, applyAction, joinAction, showGuildAction, backAction, isOnlySearch)
		{
			this.results = results;
		}

		public override string Path
		{
			get { return "Parts/Guild/GuildSearchResultListParts"; }
		}

		public override Vector2 SizeDelta
		{
			get { return new Vector2(582, 724); }
		}

		public override string DescriptionKey
		{
			get { return "UI_DES_CONDITIONAL_SEARCH"; }
		}

		public override void OnInitialize(GameObject go)
		{
			base.OnInitialize(go);
			((GuildSearchResultListParts) parts).ResetView(results, applyAction, joinAction, showGuildAction, isOnlySearch);
		}

	}
}

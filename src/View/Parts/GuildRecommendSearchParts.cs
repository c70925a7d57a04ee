/*
 * Shows a recommended guild. The search button hands ShowGuild to the search callback, so a guild
 * passed back is shown with its join or apply button and info button, and null hides the result.
 * ResetView stores the callbacks in the base fields and hides any earlier result.
 */
using System;
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ギルド おすすめ表示部品
	/// </summary>
	public class GuildRecommendSearchParts : GuildSearchBaseParts
	{
		private System.Action<System.Action<GuildInfo>> searchAction;

		[SerializeField] private Product.UI.Component.BasicButton searchButton;

		// The editor wired the search button to OnClickSearch.
		private void Awake()
		{
			searchButton.ClickHandler.AddListener(OnClickSearch);
		}

		public void OnClickSearch()
		{
			searchAction.SafeInvoke(ShowGuild);
		}

		public void ResetView(System.Action<System.Action<GuildInfo>> searchAction,
			System.Action<GuildInfo> applyAction,
			System.Action<GuildInfo> joinAction,
			System.Action<GuildInfo> showGuildAction,
			bool isOnlySearch)
		{
			this.searchAction = searchAction;
			this.applyAction = applyAction;
			this.joinAction = joinAction;
			this.showGuildAction = showGuildAction;
			this.isOnlySearch = isOnlySearch;
			resultRoot.SetActive(false);
		}
	}
}

/*
 * Base for guild search panels shown as backable content. The constructor stores the apply, join,
 * show and back callbacks and the search-only flag, and OnInitialize fetches the
 * GuildSearchBaseParts from the spawned object. Subclasses pass these values on to their parts,
 * and UpdateInfo redraws the result through those parts.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ギルド検索画面ラッパー
	/// </summary>
	public abstract class GuildSearchBase : BackableContent
	{
		protected System.Action<GuildInfo> applyAction { get; private set; }
		protected System.Action<GuildInfo> joinAction { get; private set; }
		protected System.Action<GuildInfo> showGuildAction { get; private set; }
		protected System.Action backAction { get; private set; }

		protected bool isOnlySearch { get; private set; }

		protected GuildSearchBaseParts parts { get; private set; }

		protected GuildSearchBase(Transform parent,
			GameObject prevContent,
			Action<GuildInfo> applyAction,
			Action<GuildInfo> joinAction,
			Action<GuildInfo> showGuildAction,
			Action backAction,
			bool isOnlySearch)
			: base(parent, prevContent)
		{
			this.applyAction = applyAction;
			this.joinAction = joinAction;
			this.showGuildAction = showGuildAction;
			this.backAction = backAction;
			this.isOnlySearch = isOnlySearch;
		}

		public override void OnInitialize(GameObject go)
		{
			parts = go.GetComponent<GuildSearchBaseParts>();
		}

		// ボタン
		// 戻るボタン押下
		public override void OnBack()
		{
			// Runs the back callback first, then clears the shown result. OnInitialize must
			// already have set parts.
			backAction.SafeInvoke();
			parts.Clear();
		}

		public virtual void UpdateInfo(GuildInfo info)
		{
			parts.ShowGuild(info);
		}
	}
}

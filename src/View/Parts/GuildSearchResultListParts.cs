/*
 * Shows guild search results in a fixed-size list. ResetView stores the callbacks in the base
 * fields and gives the list a CellProvider. That provider builds one pooled framed guild cell per
 * requested index, with the same join, apply and info buttons as ShowGuild. Clear empties the list
 * before the base hides any single result.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ギルド一覧表示をBasicFixedSizeListを利用して行う処理
	/// </summary>
	public class GuildSearchResultListParts : GuildSearchBaseParts
	{
		[SerializeField] private BasicFixedSizeList list;

		public void ResetView(GuildInfo[] results,
			Action<GuildInfo> applyAction,
			Action<GuildInfo> joinAction,
			Action<GuildInfo> showGuildAction,
			bool isOnlySearch)
		{
			this.applyAction = applyAction;
			this.joinAction = joinAction;
			this.showGuildAction = showGuildAction;
			this.isOnlySearch = isOnlySearch;

			list.Provider = new CellProvider(results, applyAction, joinAction, showGuildAction, isOnlySearch);
			list.Populate(0);
		}

		public override void Clear()
		{
			list.Clear();
			base.Clear();
		}

		private class CellProvider : ICellProvider
		{
			private const string ResourcePath = "Parts/Guild/GuildInfoWithFrameParts";

			private readonly GuildInfo[] guilds;
			private readonly System.Action<GuildInfo> applyAction;
			private readonly System.Action<GuildInfo> joinAction;
			private readonly System.Action<GuildInfo> showGuildAction;
			private readonly bool isOnlySearch;
			private readonly Vector2 size = new Vector2(582f, 485f);

			public CellProvider(GuildInfo[] guilds,
				System.Action<GuildInfo> applyAction,
				System.Action<GuildInfo> joinAction,
				System.Action<GuildInfo> showGuildAction,
				bool isOnlySearch)
			{
				this.guilds = guilds;
				this.applyAction = applyAction;
				this.joinAction = joinAction;
				this.showGuildAction = showGuildAction;
				this.isOnlySearch = isOnlySearch;
			}

			public int Len
			{
				get { return guilds.Length; }
			}

			public Vector2 Size
			{
				get { return size; }
			}

			public RectTransform GetCell(int index)
			{
				// Any index outside 0 to Len - 1 yields no cell.
				if (index < 0 || Len <= index)
				{
					return null;
				}
				// info is a fresh local on each call, so each cell's lambdas act on that cell's
				// own guild.
				var info = guilds[index];
				var applyKey = info.Setting.AutoApproval ? "UI_BUTTON_GROUP_JOIN" : "UI_BUTTON_APPLYING";
				var applyButtonAction = info.Setting.AutoApproval
					? new System.Action(() => { joinAction.SafeInvoke(info); })
					: new System.Action(() => { applyAction.SafeInvoke(info); });

				// A pooled cell may still hold inner parts from an earlier use, and its ResetView
				// reuses them.
				var cell =
					ResourceManager.GetSync<GameObject>(ResourcePath, ScreenManager.CurrentScreen.CacheKey)
						.GetComponent<GuildInfoWithFrameParts>();

				cell.ResetView(info);

				if (isOnlySearch)
				{
					cell.HideButton();
					cell.ResetButton2("UI_BUTTON_GROUP_INFO", () => showGuildAction.SafeInvoke(info), true, false);
				}
				else
				{
					cell.ResetButton1(applyKey, applyButtonAction, true, false);
					cell.ResetButton2("UI_BUTTON_GROUP_INFO", () => showGuildAction.SafeInvoke(info), true, false);
				}

				return cell.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				// The cell goes back to the pool without its Delete being called, so its inner
				// GuildInfoParts stays with it for the next GetCell.
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}

/*
 * Shared behaviour for guild search panels. ShowGuild draws one guild into a GuildInfoParts that
 * is built under resultInfoRoot on first use and reused after that. HideResult deletes it and
 * hides the result area. Subclasses fill the callback fields and the search-only flag before
 * ShowGuild runs.
 */
using System;
using UnityEngine;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ギルド検索システムで使う共通部品の基底クラス
	/// </summary>
	public abstract class GuildSearchBaseParts : MonoBehaviour
	{
		[SerializeField] protected GameObject resultRoot;
		[SerializeField] protected Transform resultInfoRoot;

		protected GuildInfoParts parts;

		protected Action<GuildInfo> applyAction;
		protected Action<GuildInfo> joinAction;
		protected Action<GuildInfo> showGuildAction;

		protected bool isOnlySearch;

		/// <summary>
		/// 検索したギルド情報を表示する
		/// </summary>
		/// <param name="info"></param>
		public virtual void ShowGuild(GuildInfo info)
		{
			if (info == null)
			{
				HideResult();
				return;
			}

			resultRoot.SetActive(true);

			// Auto-approving guilds get a join button that calls joinAction, and others get an
			// apply button that calls applyAction.
			var applyKey = info.Setting.AutoApproval ? "UI_BUTTON_GROUP_JOIN" : "UI_BUTTON_APPLYING";
			var applyButtonAction = info.Setting.AutoApproval
				? new System.Action(() => { joinAction.SafeInvoke(info); })
				: new System.Action(() => { applyAction.SafeInvoke(info); });

			parts = parts ?? GuildInfoParts.Create(resultInfoRoot);
			parts.ResetView(info);

			if (isOnlySearch)
			{
				// Search-only mode hides every button first, then brings back just the info
				// button.
				parts.HideButton();
				parts.ResetButton2("UI_BUTTON_GROUP_INFO", () => showGuildAction.SafeInvoke(info), true, false);
			}
			else
			{
				parts.ResetButton1(applyKey, applyButtonAction, true, false);
				parts.ResetButton2("UI_BUTTON_GROUP_INFO", () => showGuildAction.SafeInvoke(info), true, false);
			}
		}

		/// <summary>
		/// 結果を非表示にする
		/// </summary>
		public virtual void HideResult()
		{
			if (parts != null)
			{
				// Dropping parts makes the next ShowGuild build a new GuildInfoParts.
				parts.Delete();
				parts = null;
			}

			if (resultRoot != null)
			{
				resultRoot.SetActive(false);
			}
		}

		public virtual void Clear()
		{
			HideResult();
		}

	}
}

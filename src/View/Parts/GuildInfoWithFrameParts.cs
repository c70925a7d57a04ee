/*
 * Frames one guild entry in a search result list. It builds a GuildInfoParts under parent on the
 * first ResetView and forwards button calls to it, so ResetView must come before any button call.
 * Delete calls Delete on the inner parts, drops the reference and returns this object to the
 * recycle pool, so its next ResetView builds new inner parts.
 */
using System;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// 検索結果に出したギルド情報
	/// 枠あり
	/// </summary>
	public class GuildInfoWithFrameParts : MonoBehaviour
	{
		[SerializeField] private Transform parent;

		private GuildInfoParts parts;
		private RectTransform cachedRectTransform;

		public RectTransform CachedRectTransform
		{
			get { return cachedRectTransform ?? transform as RectTransform; }
		}

		public void ResetView(Model.GuildInfo info)
		{
			if (parts == null)
			{
				parts = GuildInfoParts.Create(parent);
			}
			parts.ResetView(info);
		}

		public void ResetButton1(string dicKey, Action onClick, bool isEnabled, bool isGray)
		{
			parts.ResetButton1(dicKey, onClick, isEnabled, isGray);
		}

		public void ResetButton2(string dicKey, Action onClick, bool isEnabled, bool isGray)
		{
			parts.ResetButton2(dicKey, onClick, isEnabled, isGray);
		}

		public void HideButton()
		{
			parts.HideButton();
		}

		public void Delete()
		{
			parts.Delete();
			parts = null;
			ResourceManager.ReturnRecyclePool(gameObject);
		}
	}
}

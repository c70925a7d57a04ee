/*
 * Popup content that lists card skill entries. The constructor keeps the list, and Initialize
 * passes it to the CardSkillListParts component on the content object after the base setup.
 */
using Product.UI.Component;
using Product.View.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// カードスキル一覧用ポップアップのコンテンツ
	/// </summary>
	public class CardSkillListContent : PopupContentBase
	{
		public override string ContentPath
		{
			get
			{
				return "Parts/Common/CardSkillListParts";
			}
		}
		public override float ParentWidth
		{
			get
			{
				return 584f;
			}
		}
		public override Vector2 Size
		{
			get
			{
				return new Vector2(584f, 240f);
			}
		}
		public override RectOffset Padding
		{
			get
			{
				return new RectOffset(0, 0, 20, 28);
			}
		}
		public override PopupContentColor Color
		{
			get
			{
				return PopupContentColor.Blue;
			}
		}

		private readonly List<CardSkillInfo> infoList;

		public CardSkillListContent(List<CardSkillInfo> infoList)
		{
			this.infoList = infoList;
		}

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			// The component is looked up into a local and not stored. Unlike BlockListContent,
			// nothing here can refresh the list once the popup is open.
			var content = this.contentObj.GetComponent<CardSkillListParts>();
			content.Initialize(infoList);
		}
	}
}

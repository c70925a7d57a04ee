/*
 * Popup content that shows a single group ID. The constructor keeps the ID, and Initialize hands
 * it to the CheckGuildIdParts component on the content object after the base setup. It overrides
 * only layout values (colour, title key, prefab path, parent width, size, padding and Spaceing)
 * and adds no button handling.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using Product;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	グループID入力用ポップアップコンテンツ
	/// [CreateDate]	2017/07/12
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	public class CheckGuildIdContent : PopupContentBase
	{
		private long guildId;

		private CheckGuildIdParts content;

		public CheckGuildIdContent(long guildId)
		{
			this.guildId = guildId;
		}

		public override PopupContentColor Color
		{
			get
			{
				return PopupContentColor.Blue;
			}
		}

		public override string TitleKey
		{
			get
			{
				return "UI_TITLE_GROUP_ID";
			}
		}

		public override string ContentPath
		{
			get
			{
				return "Parts/Guild/CheckGuildIdParts";
			}
		}

		public override float ParentWidth
		{
			get
			{
				return 500f;
			}
		}

		public override Vector2 Size
		{
			get
			{
				// The 421 by 55 content sits in a 500-wide parent, which leaves 79 units of
				// horizontal room.
				return new Vector2(421f, 55f);
			}
		}

		public override RectOffset Padding
		{
			get
			{
				return new RectOffset(0, 0, 20, 55);
			}
		}

		public override float Spaceing
		{
			get
			{
				return 30f;
			}
		}

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			this.content = this.contentObj.GetComponent<CheckGuildIdParts>();
			this.content.Initialize(this.guildId);
		}
	}
}

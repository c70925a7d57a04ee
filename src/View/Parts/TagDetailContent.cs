/*
 * Sets up a blue popup body that shows details of one tag. The overrides fix the prefab path,
 * width, size, padding and title key, and Initialize passes the stored TagInfo on to the loaded
 * parts.
 */
namespace Product.View.Parts
{
	using Product.View.Model;
	using UnityEngine;


	public class TagDetailContent : PopupContentBase
	{
		private readonly TagInfo info;


		public TagDetailContent(TagInfo info)
		{
			this.info = info;
		}


		public override string ContentPath
		{ get { return "Parts/Common/TagDetailParts"; } }


		public override float ParentWidth
		{ get { return 584f; } }


		public override Vector2 Size
		{ get { return new Vector2(584f, 136f); } }


		public override RectOffset Padding
		{ get { return new RectOffset(0, 0, 20, 28); } }


		public override PopupContentColor Color
		{ get { return PopupContentColor.Blue; } }


		public override string TitleKey
		{ get { return "UI_TITLE_TAG"; } }


		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			// This runs after base.Initialize, so it reads contentObj as the base left it. It
			// assumes that object carries a TagDetailParts component.
			contentObj.GetComponent<TagDetailParts>().Initialize(info);
		}
	}
}

/*
 * Sets up a blue popup body that shows the result of a unit limit break. It uses fixed layout
 * values and a title key, and forwards the stored UnitLimitBreakResultInfo to the loaded parts
 * once base setup is done.
 */
namespace Product.View.Parts
{
	using Product.View.Model;
	using UnityEngine;


	public class UnitLimitBreakResultContent : PopupContentBase
	{
		private readonly UnitLimitBreakResultInfo info;


		public UnitLimitBreakResultContent(UnitLimitBreakResultInfo info)
		{
			this.info = info;
		}


		/// <summary>
		/// The limit-break result uses the same strengthen-result prefab as the strengthen flow,
		/// not a prefab of its own.
		/// </summary>
		public override string ContentPath
		{ get { return "Parts/Unit/UnitStrengthenResultParts"; } }


		public override Vector2 Size
		{ get { return new Vector2(544f, 110f); } }


		/// <summary>
		/// The bottom padding is 60, against 28 in the tag detail popup, leaving more room below
		/// the 110-high content.
		/// </summary>
		public override RectOffset Padding
		{ get { return new RectOffset(0, 0, 20, 60); } }


		public override PopupContentColor Color
		{ get { return PopupContentColor.Blue; } }


		public override string TitleKey
		{ get { return "UI_TITLE_LIMIT_BREAK_RESULT"; } }


		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			// The strengthen-result component has to accept UnitLimitBreakResultInfo, because this
			// call passes that type.
			UnitStrengthenResultParts unitStrengthenResultParts = contentObj.GetComponent<UnitStrengthenResultParts>();
			unitStrengthenResultParts.Initialize(info);
		}
	}
}

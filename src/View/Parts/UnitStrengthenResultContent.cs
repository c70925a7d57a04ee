/*
 * Popup content for a unit strengthening result. It passes the result info to its part and keeps a
 * reference to that part.
 */
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class UnitStrengthenResultContent : PopupContentBase
	{
		private readonly UnitStrengthenResultInfo info;
		private readonly Vector2 contentSize;
		private UnitStrengthenResultParts resultParts;

		public UnitStrengthenResultContent(UnitStrengthenResultInfo info)
		{
			this.info = info;
			// Height is 140 when the resulting unit is a yokai and 170 otherwise, fixed at
			// construction.
			this.contentSize = new Vector2(544f, info.ResultUnitInfo.IsYokai ? 140 : 170);
		}

		public override string ContentPath
		{
			get { return "Parts/Unit/UnitStrengthenResultParts"; }
		}

		public override Vector2 Size
		{
			get { return this.contentSize; }
		}

		public override RectOffset Padding
		{
			get { return new RectOffset(0, 0, 20, 60); }
		}

		public override PopupContentColor Color
		{
			get { return PopupContentColor.Blue; }
		}

		public override string TitleKey
		{
			get { return "UI_TITLE_STRENGTHENING_RESULT"; }
		}

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			resultParts = contentObj.GetComponent<UnitStrengthenResultParts>();
			resultParts.Initialize(this.info);
		}
	}
}

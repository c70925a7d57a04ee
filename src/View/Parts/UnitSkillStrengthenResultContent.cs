/*
 * Popup content for a skill strengthening result. It passes the result info to its part and uses a
 * height chosen at construction.
 */
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class UnitSkillStrengthenResultContent : PopupContentBase
	{
		private readonly UnitSkillStrengthenResultInfo info;
		private readonly Vector2 size;

		public UnitSkillStrengthenResultContent(UnitSkillStrengthenResultInfo info)
		{
			this.info = info;
			// Height is 210 when IsNothingLvUp is true and 170 otherwise.
			this.size = new Vector2(544f, info.IsNothingLvUp ? 210 : 170);
		}

		public override string ContentPath
		{
			get { return "Parts/Unit/UnitStrengthenSkillResultParts"; }
		}

		public override Vector2 Size
		{
			get { return this.size; }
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
			var content = contentObj.GetComponent<UnitStrengthenResultParts>();
			content.Initialize(this.info);
		}
	}
}

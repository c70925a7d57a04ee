/*
 * Popup content showing the skills an evolution added. It is sized by how many were added and runs
 * a callback after closing.
 */
using System;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class UnitEvolutionSkillResultContent : PopupContentBase
	{
		private readonly UnitEvolutionResultInfo info;
		private readonly Vector2 size;
		private readonly Action onClosed;

		public UnitEvolutionSkillResultContent(UnitEvolutionResultInfo info, System.Action onClosed)
		{
			this.info = info;
			// Height shrinks by 30 for each skill short of three: 3 skills give 220, 1 gives 160,
			// and none gives 130. A fourth skill would grow it to 250.
			this.size = new Vector2(544f, 220 - (3 - info.AddedSkills.Count) * 30);
			this.onClosed = onClosed;
		}

		public override string ContentPath
		{
			get { return "Parts/Unit/UnitEvolutionSkillResultParts"; }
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
			get { return "UI_TITLE_AWAKENING_RESULT"; }
		}

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			var contentParts = contentObj.GetComponent<UnitEvolutionSkillResultParts>();
			contentParts.Initialize(this.info);
		}

		public override void OnClosed()
		{
			base.OnClosed();
			// The callback runs after base.OnClosed, once the popup has closed.
			onClosed.SafeInvoke();
		}
	}
}

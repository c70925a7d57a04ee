/*
 * Popup content for an evolution result. It passes the result info to its part and runs the
 * caller's callback once the popup has closed.
 */
using System;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class UnitEvolutionResultContent : PopupContentBase
	{
		private readonly UnitEvolutionResultInfo info;
		private readonly Vector2 size;
		private readonly Action onClosed;

		public UnitEvolutionResultContent(UnitEvolutionResultInfo info, System.Action onClosed)
		{
			this.info = info;
			// Height depends on the resulting unit: 210 for a yokai, 280 otherwise, fixed at
			// construction.
			this.size = new Vector2(544f, info.ResultUnitInfo.IsYokai ? 210 : 280);
			this.onClosed = onClosed;
		}

		public override string ContentPath
		{
			get { return "Parts/Unit/UnitEvolutionResultParts"; }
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
			var contentParts = contentObj.GetComponent<UnitEvolutionResultParts>();
			contentParts.Initialize(this.info);
		}

		public override void OnClosed()
		{
			base.OnClosed();
			// The callback runs after the base closed handling, so the popup has already closed by
			// then.
			onClosed.SafeInvoke();
		}
	}
}

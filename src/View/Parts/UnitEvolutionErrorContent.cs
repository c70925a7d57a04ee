/*
 * Popup content that lists evolution error messages, with its height derived from the message
 * count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Product.View.Parts
{
	public class UnitEvolutionErrorContent : PopupContentBase
	{
		private readonly List<string> messages;
		private readonly Vector2 size;

		public UnitEvolutionErrorContent(List<string> messages)
		{
			this.messages = messages;
			// Height is 15 plus 55 per message: 2 messages give 125, and none gives 15. The same
			// height is passed to the part in Initialize.
			this.size = new Vector2(544f, (15 + 55 * messages.Count));
		}

		public override string ContentPath
		{
			get { return "Parts/Unit/UnitEvolutionErrorParts"; }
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

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			var content = contentObj.GetComponent<UnitEvolutionErrorParts>();
			content.Initialize(this.size.y, this.messages);
		}
	}
}

/*
 * Popup content for entering a user name in the tutorial. It finds its part, initializes it and
 * sizes itself from the part's height, without overriding the buttons.
 */
using UnityEngine;

namespace Product.View.Parts
{
	public class TutorialUserNameContent : PopupContentBase
	{
		private TutorialUserNameParts content;
        /// <summary>
        /// Reads from the part, so this throws if read before Initialize has found it.
        /// </summary>
        public string UserName { get { return content.UserName; } }

		public override string ContentPath
		{
			get { return "Parts/Tutorial/UserNameParts"; }
		}

		public override float ParentWidth
		{
			get { return 584f; }
		}

		public override Vector2 Size
		{
			get
			{
				const float width = 584f;
				// Until Initialize finds the part, the height falls back to 320.
				if (content == null) return new Vector2(width, 320f);
				return new Vector2(width, content.Height);
			}
		}

		public override RectOffset Padding
		{
			get { return new RectOffset(0, 0, 20, 28); }
		}

		public override string TitleKey
		{
			get { return "UI_TITLE_INPUT_NAME"; }
		}

		public override PopupContentColor Color
		{
			get { return PopupContentColor.Red; }
		}

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            content = contentObj.GetComponent<TutorialUserNameParts>();
            content.Initialize();
            contentBaseParts.UpdateView();
        }
	}
}

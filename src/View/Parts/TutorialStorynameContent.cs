/*
 * Popup content for entering a first and last name in the tutorial. It passes a caller-supplied
 * save action and a close callback to its part, and exposes the entered names read from that part.
 */
using System;
using UnityEngine;

namespace Product.View.Parts
{
	public class TutorialStoryNameContent : PopupContentBase
	{
		private TutorialStoryNameParts content;
		private Action<Action> saveAction;
        /// <summary>
        /// Reads from the part, so this throws if read before Initialize has found it.
        /// </summary>
        public string FirstName { get { return content.FirstName; } }
        public string LastName { get { return content.LastName; } }

		public override string ContentPath
		{
			get { return "Parts/Tutorial/StoryNameParts"; }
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
				if (content == null) return new Vector2(width, 320f);
				return new Vector2(width, content.Height);
			}
		}

		public override RectOffset Padding
		{
			get { return new RectOffset(0, 0, 20, 28); }
		}

		public override PopupContentColor Color
		{
			get { return PopupContentColor.Red; }
		}

        /// <summary>
        /// Must be called before Initialize, which hands the stored action to the part. If it is
        /// set later, the action never reaches the part.
        /// </summary>
        public void SetSaveAction(System.Action<System.Action> saveAction)
        {
            this.saveAction = saveAction;
        }

		public override void Initialize(BasePopupParts parts)
		{
			base.Initialize(parts);
			content = contentObj.GetComponent<TutorialStoryNameParts>();
			content.Initialize(saveAction,
                () =>
				{
                    // The animation id is set before Close so it is already in place when the
                    // shell closes.
                    parts.AnimationId = 2;
					parts.Close();
				});
            contentBaseParts.UpdateView();
		}
	}
}

/*
 * A blue result popup for an item-collection event. It hands the result to
 * ItemCollectEventReceiveResultParts, which is loaded from the quest event result prefab path. It
 * runs the caller's callback when the popup has closed.
 */
using System;

namespace Product.View.Parts
{
    public class ItemCollectEventReceiveResultContent : PopupContentBase
    {
        private readonly Model.ItemCollectEventResultInfo result;
        private Action callback;

        public ItemCollectEventReceiveResultContent(Model.ItemCollectEventResultInfo result, Action callback)
        {
            this.result = result;
            this.callback = callback;
        }

        /// <summary>
        /// The prefab is under Quest, but the component read from it in Initialize is
        /// ItemCollectEventReceiveResultParts.
        /// </summary>
        public override string ContentPath { get { return "Parts/Quest/QuestEventReceiveResultParts"; } }
        public override float ParentWidth { get { return 500f; } }
        public override UnityEngine.Vector2 Size { get { return new UnityEngine.Vector2(500f, 264f); } }

        public override UnityEngine.RectOffset Padding { get { return new UnityEngine.RectOffset(0, 0, 20, 28); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return "UI_TITLE_EVENT_RESULT"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            ItemCollectEventReceiveResultParts content = contentObj.GetComponent<ItemCollectEventReceiveResultParts>();
            content.Initialize(result);
        }

        /// <summary>
        /// The callback runs before base.OnClosed disposes the base parts, so the callback still
        /// runs while those parts have not yet been disposed.
        /// </summary>
        public override void OnClosed()
        {
            callback.SafeInvoke();

            base.OnClosed();
        }
    }
}

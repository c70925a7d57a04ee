/*
 * A blue popup that lists items just received. The item list can come from the present box or,
 * converted, from mission rewards. It hands the list to PresentReceiveResultParts and refreshes
 * the screen header once the popup has opened.
 */
using System.Collections.Generic;

namespace Product.View.Parts
{
    public class PresentReceiveResultContent : PopupContentBase
    {
        private readonly List<Model.PresentReceiveItemInfo> receiveItems;

        public PresentReceiveResultContent(List<Model.PresentReceiveItemInfo> receiveItems)
        {
            this.receiveItems = receiveItems;
        }

        /// <summary>
        /// Maps each mission reward to a PresentReceiveItemInfo with only its name and amount text,
        /// so that the same parts can show both sources. An empty input list produces an empty
        /// list.
        /// </summary>
        public PresentReceiveResultContent(List<Model.MissionGainedRewardItemInfo> receiveItems)
            : this(receiveItems.Select(m => new Model.PresentReceiveItemInfo(m.Name, m.AmountText)).ToList())
        {
        }

        public override string ContentPath { get { return "Parts/PresentBox/PresentReceiveResultParts"; } }
        public override float ParentWidth { get { return 500f; } }
        public override UnityEngine.Vector2 Size { get { return new UnityEngine.Vector2(500f, 340f); } }
        public override UnityEngine.RectOffset Padding { get { return new UnityEngine.RectOffset(0, 0, 20, 28); } }
        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }

        public override string TitleKey { get { return "UI_TITLE_RECEIVE_RESULT"; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);
            PresentReceiveResultParts content = contentObj.GetComponent<PresentReceiveResultParts>();
            content.Initialize(receiveItems);
        }

        public override void OnOpened()
        {
            base.OnOpened();
            // Runs after the open finishes, so the header is updated to reflect the received
            // items.
            ScreenManager.UpdateHeader();
        }
    }
}

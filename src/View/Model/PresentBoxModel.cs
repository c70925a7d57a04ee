/*
 * Loads present and history pages from PresentBoxDM as PresentBoxInfo items, with the second
 * constructor argument marking history entries. It can also claim one pending present or all of
 * them. A claim compares the requested ids with the ids the store reports as received to pick
 * Success, Warning or Error. It then passes localized name and quantity pairs to the caller.
 */
namespace Product.View.Model
{
	using System.Collections.Generic;
	using Product.DM;

	public class PresentBoxModel
	{
		public enum ReceiveStatus
		{
			Success = 0,
			Warning = 1,
			Error = 2,
		}

		public bool HasNewReward
		{
			get { return PresentBoxDM.AllPresentIds.Length > 0; }
		}

		public PresentBoxModel()
		{

		}

		public void GetPresentList(int pageNo, System.Action<int, List<PresentBoxInfo>> callback)
		{
			PresentBoxDM.GetPresentItems(pageNo, 0, (no, presentList) => 
			                             {
												callback.Invoke(no, presentList.Select(p => new PresentBoxInfo(p, false)).ToList());
											});
		}

		public void GetHistoryList(int pageNo, System.Action<List<PresentBoxInfo>> callback, bool isInit = false)
		{
			// The first history page uses a separate store call that takes no page number, so
			// pageNo is ignored when isInit is true.
			if (isInit)
			{
				PresentBoxDM.GetHistroyFirstPageItems(0, historyList => 
				                      				  {
													    callback.Invoke(historyList.Select(p => new PresentBoxInfo(p, true)).ToList());
    												  });
				return;
			}

			PresentBoxDM.GetHistoryPageItems(pageNo, 0, historyList => 
			                      			 {
													callback.Invoke(historyList.Select(p => new PresentBoxInfo(p, true)).ToList());
    							 			 });
		}

		public void ReceivePresent(long presentId, System.Action<ReceiveStatus, List<PresentReceiveItemInfo>> callback)
		{
			var receiveTargetIds = new long[] { presentId };
			PresentBoxDM.Receive(receiveTargetIds, (receivedPresentIds, receivePresents) => 
			                     {
										OnReceived(receiveTargetIds, receivedPresentIds, receivePresents, callback);
			                     });
		}

		public void ReceiveAllPresent(System.Action<ReceiveStatus, List<PresentReceiveItemInfo>> callback)
		{
			// The id array is captured before the request, so OnReceived can compare the full
			// requested count with the received count.
			var receiveTargetIds = PresentBoxDM.AllPresentIds;
			PresentBoxDM.Receive(receiveTargetIds, (receivedPresentIds, receivePresents) => 
			                     {
										OnReceived(receiveTargetIds, receivedPresentIds, receivePresents, callback);
			                     });
		}

		public string GetTitleKey(bool isPresentList)
		{
			return isPresentList ? "UI_CATEGORY_PRESENT_LIST" : "UI_CATEGORY_RECEIVE_LIST";
		}

		public string GetWaringTextKey(bool isPresentList)
		{
			return isPresentList ? "UI_DES_PRESENT_LIMIT" : "UI_DES_RECEIVE_LIMIT";
		}

		private void OnReceived(long[] targetPresentIds, long[] receivedPresentIds, List<PresentReceiveItemVO> receivePresents, 
		                        System.Action<ReceiveStatus, List<PresentReceiveItemInfo>> callback)
		{
			ReceiveStatus receiveStatus;
			// Example: with 5 ids requested, 0 received gives Error, 3 gives Warning and 5 gives
			// Success. Only counts are compared, not which ids came back.
			if (receivedPresentIds.Length == 0)
			{
				receiveStatus = ReceiveStatus.Error;
			}
			else if (targetPresentIds.Length != receivedPresentIds.Length)
			{
				receiveStatus = ReceiveStatus.Warning;
			}
			else
			{
				receiveStatus = ReceiveStatus.Success;
			}
						
			// Each received item becomes its name plus its amount in the localized quantity
			// pattern; the item list is passed even when the status is Error.
			string itemQuantityFormat = Localizer.Localize("UI_PARAM_ITEM_QUANTITY");
			callback.SafeInvoke(receiveStatus, receivePresents.Select(p => new PresentReceiveItemInfo(p.Name, 
			                                                                                           string.Format(itemQuantityFormat, p.Amount)))
			                                                          .ToList());
		}	
	}
}

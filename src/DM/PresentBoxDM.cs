/*
 * Serves the present box and the present history through server API calls and the local DataStore
 * cache, returning results through callbacks instead of return values. The present list is
 * requested only when the store reports it needs an update, and is then paged in memory. History
 * pages are cached by page number and fetched from the server only on a miss. Receiving presents
 * sends the chosen ids, writes the response into the user, item and character stores, and totals
 * the received amounts per item id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Product.DM.Private;

namespace Product.DM {
  public static class PresentBoxDM {
    public static long[] AllPresentIds {
      get {
        return DataStore.Instance.PresentBoxData.AllPresentIds;
      }
    }

    /// <summary>
    /// プレゼントの件数を取得する。
    /// </summary>
    /// <param name="callback">Callback(プレゼントの件数)</param>
    public static void GetPresentCount(Action<int> callback) {
      // Page 1 with limit 0 makes GetPagingPresentItems treat the whole list as one page, so the
      // count covers every stored present.
      GetPresentItems(1, 0, (pageNo, presentList) => {
        callback.Invoke(presentList.Count);
      });
    }

    /// <summary>
    /// Callback付きのプレゼント取得
    /// </summary>
    /// <param name='pageNo'>ページ No</param>
    /// <param name='limit'>取得数</param>
    /// <param name='callback'>Callback(次のページ, プレゼントの一覧)</param>
    public static void GetPresentItems(int pageNo, int limit, Action<int, List<PresentItemVO>> callback) {
      // Paging runs only after UpdatePresentBox has made the stored list current, either at once
      // or once the list request completes.
      UpdatePresentBox(() => {
        var result = GetPagingPresentItems(pageNo, limit);
        callback.SafeInvoke(result.A, result.B);
      });
    }

    /// <summary>
    /// プレゼント歴一覧の最初のページを取得する。
    /// </summary>
    /// <param name="limit">件数</param>
    /// <param name="callback">Callback</param>
    public static void GetHistroyFirstPageItems(int limit, Action<List<PresentItemVO>> callback) {
      //最初のページを取得するためにキャッシュをクリアしておく。
      DataStore.Instance.PresentBoxData.ClearHistoryCache();
      GetHistoryPageItems(1, limit, callback);
    }

    public static void GetHistoryPageItems(int pageNo, int limit, Action<List<PresentItemVO>> callback) {
      // A non-null cached page is returned without a server call, and null means that page has not
      // been loaded yet.
      var cachedList = DataStore.Instance.PresentBoxData.GetHistroyPageItems(pageNo);
      if(cachedList != null){
        callback.SafeInvoke(cachedList);
        return;
      }
      var request = new PresentHistoryListRequest(pageNo, limit);
      ProductServerConnection.ApiCall<PresentHistoryListRequest, PresentHistoryListResponse>(request, (res) => {
        DataStore.Instance.PresentBoxData.UpdateHistroyItems(pageNo, res.Histories);
        // The page is read back from the store, so fresh and cached results come from the same
        // source.
        callback.SafeInvoke(DataStore.Instance.PresentBoxData.GetHistroyPageItems(pageNo));
      });
    }
    
    /// <summary>
    /// 指定したプレゼントを受け取る。
    /// </summary>
    /// <param name="receiveTargetIds">受取対象のプレゼント Id 一覧</param>
    /// <param name="callback">Callback(受け取ったプレゼント Id 一覧, 受け取ったプレゼントアイテムの一覧)</param>
    public static void Receive(long[] receiveTargetIds, Action<long[], List<PresentReceiveItemVO>> callback) {
      // An empty id array answers at once with empty results and sends no request.
      if(receiveTargetIds.Length == 0){
        callback.SafeInvoke(new long[]{},new List<PresentReceiveItemVO>());
        return;
      }
      var request = new PresentReceiveRequest(receiveTargetIds);
      ProductServerConnection.ApiCall<PresentReceiveRequest, PresentReceiveResponse>(request, (res) => {
        //受け取る前のプレゼント一覧を保持しておく
        var presentItems = DataStore.Instance.PresentBoxData.PresentItems; 
        //受け取り成功
        DataStore.Instance.PresentBoxData.UpdatePresentItems(res.Presents);
        DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
        DataStore.Instance.ItemData.Update(res.UpdatedItems);
        DataStore.Instance.CharacterData.Update(res.UpdatedStudents);
        DataStore.Instance.CharacterData.Update(res.UpdatedStudentAlbums);
        DataStore.Instance.CharacterData.Update(res.UpdatedYokais);
        DataStore.Instance.CharacterData.Update(res.UpdatedYokaiAlbums);
        // OnReceive looks each received id up in presentItems, the list read before
        // UpdatePresentItems ran.
        OnReceive(res.ReceivePresentIds, presentItems, callback);
      });
    }

    static void UpdatePresentBox(Action callback) {
      // When no update is needed the callback runs synchronously. Otherwise the stored items are
      // replaced from the server before it runs.
      if(!DataStore.Instance.PresentBoxData.IsNeedPresentItemsUpdate) {
        callback.SafeInvoke();
        return;
      }
      var request = new PresentListRequest();
      ProductServerConnection.ApiCall<PresentListRequest, PresentListResponse>(request, (presentListResponse) => {
        DataStore.Instance.PresentBoxData.UpdatePresentItems(presentListResponse.Presents);
        callback.SafeInvoke();
      });
    }

    /// <summary>
    /// Returns the page number actually served together with its items. With 25 items and limit 10,
    /// page 2 starts at index 10 and holds 10 items. Page 3 starts at index 20 and holds min(10, 5)
    /// = 5 items. Page 5 would start at index 40, so the last page is served instead.
    /// </summary>
    static Tuple<int, List<PresentItemVO>> GetPagingPresentItems(int pageNo, int limit) {
      var allItems = DataStore.Instance.PresentBoxData.PresentItems;
      if(allItems.Count == 0){
        return Tuple<int, List<PresentItemVO>>.Get(1, allItems);
      }
      // A limit of 0 means all items on a single page.
      if(limit == 0){
        limit = allItems.Count;
      }
      var currentIndex = (pageNo - 1) * limit;

      //1.指定されたページにアイテムが存在する場合。
      if(currentIndex < allItems.Count){
        return Tuple<int, List<PresentItemVO>>.Get(pageNo,
          allItems.GetRange(
            currentIndex,
            Mathf.Min(limit, allItems.Count - currentIndex)));
      }

      //2.指定されたページが範囲外で、最後のページを返す場合。
      pageNo = allItems.Count / limit;
      if(allItems.Count % limit != 0){
        pageNo += 1;
      }
      return Tuple<int, List<PresentItemVO>>.Get(pageNo,
        allItems.GetRange(
          (pageNo - 1) * limit, 
          Mathf.Min(limit, allItems.Count - (pageNo - 1) * limit)));
    }

    /// <summary>
    /// プレゼントを受け取る際に、受け取ったプレゼントの、アイテム種類と受取数量を集計する。
    /// </summary>
    /// <param name="receivedPresentIds">受け取ったプレゼント Id 配列</param>
    /// <param name="presentItems">受け取る前の全プレゼント一覧</param>
    /// <param name="callback">Callback(受け取ったプレゼント Id 一覧, 受け取ったプレゼントアイテムの一覧)</param>
    static void OnReceive(
      long[] receivedPresentIds,
      List<PresentItemVO> presentItems,
      Action<long[], List<PresentReceiveItemVO>> callback)
    {
      // Presents carrying the same item are merged, so item 7 with amounts 3 and 2 yields one
      // entry (7, 5). Ids missing from presentItems are skipped here but still reach the callback
      // in receivedPresentIds.
      var itemIdAmountDictionary = new Dictionary<int,int>();
      foreach (var presentId in receivedPresentIds) {
        var presentItem = presentItems.FirstOrDefault(p => p.Id == presentId);
        if(presentItem == null) {
          continue;
        }
        var itemId = presentItem.Item.Id;
        var amount = presentItem.Amount;
        if(itemIdAmountDictionary.ContainsKey(itemId)) {
          itemIdAmountDictionary[itemId] += amount;
        } else {
          itemIdAmountDictionary.Add(itemId, amount);
        }
      }
      callback.SafeInvoke(
        receivedPresentIds,
        itemIdAmountDictionary.Select((kvp) => {
          return new PresentReceiveItemVO(kvp.Key, kvp.Value);
        }).ToList());
    }
  }
}

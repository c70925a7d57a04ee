/*
 * Lists shop products for a resource type that are within their sale period, and checks or
 * performs a purchase. BuyItemProductDryrun evaluates a purchase locally and combines every
 * failing condition into flags. BuyItemProduct sends the buy request, writes the returned user,
 * shop summary, item and character updates into the DataStore, and then reports the server's
 * result status.
 */
using System;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM {
  public static class ShopItemDM {
    public static List<ItemProductVO> GetProductList(ResourceType resourceType) {
      // Only Money, EnishiPoint and GvgPoint are accepted, and any other type throws.
      if(resourceType != ResourceType.Money && resourceType != ResourceType.EnishiPoint && resourceType != ResourceType.GvgPoint) {
        throw new Exception("Invalid ResourceType !! Allow Money or Enishi !!");
      }
      // Placeholder {1} appears twice so that one current time bounds both the start and the end
      // of the sale period.
      var whereSql = "WHERE resource_type = {0} AND start_date_at <= {1} AND {1} < end_date_at ORDER BY \"order\"";
      var list = ShopItemProductMaster.GetList(string.Format(whereSql, (int)resourceType, Clock.Now()));
      return list.Select(p => new ItemProductVO(p)).ToList();
    }

    public static ItemProductResultType BuyItemProductDryrun(ItemProductVO vo) {
      // Flags are OR-ed together, so one result can report several problems, such as OutOfTerm
      // together with NotEnough.
      var result = (ItemProductResultType)0;
      if(!vo.IsWithinTerm) {
        result |= ItemProductResultType.OutOfTerm;
      }

      if(vo.IsBuyLimit) {
        result |= ItemProductResultType.AlreadyBuyLimit;
      }

      if(UserDM.GetResourceAmount(vo.ResourceType) < vo.ConsumeAmount) {
        result |= ItemProductResultType.NotEnough;
      }

      // A missing item master throws, but only after the term, limit and resource checks have run.
      var itemM = ItemMaster.Get(vo.ItemMId);
      if(itemM == null) {
        throw new Exception("Invalid Product !!");
      }
      var myItem = ItemDM.GetItem(vo.ItemMId);
      // An AmountLimit of 0 means no cap, which is represented as Int32.MaxValue.
      var maxAmount = itemM.AmountLimit == 0 ? Int32.MaxValue : itemM.AmountLimit;
      if(myItem != null && myItem.Amount >= maxAmount) {
        result |= ItemProductResultType.AlreadyMaxItemAmount;
      }

      // Ok is returned only when no failure flag was set.
      return result == (ItemProductResultType)0 ? ItemProductResultType.Ok : result;
    }

    public static void BuyItemProduct(ItemProductVO vo, Action<ItemProductResultType> callback, Action onErrorOutOfTerm) {
      ProductServerConnection.ApiCall(new ShopItemBuyRequest(vo.Id), (res) => {
        DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
        DataStore.Instance.UserData.Update(res.UpdatedShopItemSummary);
        DataStore.Instance.ItemData.Update(res.UpdatedItems);
        DataStore.Instance.CharacterData.Update(res.UpdatedStudents);
        DataStore.Instance.CharacterData.Update(res.UpdatedStudentAlbums);
        DataStore.Instance.CharacterData.Update(res.UpdatedYokais);
        DataStore.Instance.CharacterData.Update(res.UpdatedYokaiAlbums);
        callback.SafeInvoke(res.ResultStatus);
      }, new Dictionary<ApplicationError, Action<ShopItemBuyResponse>> {
        { ApplicationError.ShopItemOutOfTerm, (res) => onErrorOutOfTerm.Invoke() }
      });
    }
  }
}

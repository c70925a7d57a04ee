/*
 * Holds shop screen state across money products, stamina repair, card limit expansion and item
 * products, each fetched from its own DM class and wrapped in info objects for the view. Money
 * purchases need GetMoneyProduct to have filled moneyProducts and SelectAge to have been called,
 * because the age picks the purchase limit entry. Stamina repair needs SelectRepairStaminaType
 * first, and item purchases need SelectItemProductResource first. Failures reach the caller as
 * localization keys, and after a successful purchase or a rejected dry run the money product list
 * is fetched again before the callback fires.
 */
using System;
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model {
	public class ShopModel {

		/// <summary>
		/// -1 means no age chosen; ClearMoneyProduct restores it and BuyMoneyProduct refuses to run
		/// with it.
		/// </summary>
		private int selectedAge = -1;

		private List<MoneyProductVO> moneyProducts;
		private List<ItemProductVO> itemProducts;

		public ShopModel() {
		}

		/// <summary> 年齢を選択済みか </summary>
		public bool IsSelectedAge { get { return this.selectedAge > -1; } }

		/// <summary> お金プロダクト </summary>
		public ShopMoneyProductInfo MoneyProduct { get; private set; }

		/// <summary> スタミナ回復プロダクト </summary>
		public ShopRepairStaminaProductInfo RepairStaminaProduct { get; private set; }

		/// <summary> アイテムプロダクト </summary>
		public ShopItemProductInfo ItemProduct { get; private set; }

		/// <summary> 特定商法のURL </summary>
		public string TradeLawUrl { get { return TermsDM.Get(TermsType.Trade).Url; } }

		/// <summary> 決済法URL </summary>
		public string PaymentLawUrl { get { return TermsDM.Get(TermsType.Payment).Url; } }

		/// <summary> 年齢を選択 </summary>
		public void SelectAge(int age) {
			selectedAge = age;
		}

		/// <summary> 年齢リストを取得 </summary>
		public List<ShopAgeInfo> GetAgeList() {
			// Turns purchase limit ages into consecutive ranges, assuming ascending order; limits
			// at 15 and 19 give 0–15, 16–19 and a final entry built from 20 alone.
			var limitList = ShopMoneyDM.GetPurchaseLimit();
			var ageList = new List<ShopAgeInfo>(limitList.Count + 1);

			var min = 0;
			for(var i=0; i<limitList.Count; i++) {
				var item = limitList[i];
				ageList.Add(new ShopAgeInfo(min, item.Age));

				min = item.Age + 1;
			}
			ageList.Add(new ShopAgeInfo(min));

			return ageList;
		}

		/// <summary> プロダクトリストを取得 </summary>
		public void GetMoneyProduct(Action callback) {
			// All three outcomes go through one handler: success passes the list, and the two
			// errors pass null with the matching flag set.
			ShopMoneyDM.GetProductList(
				voList => { OnGetMoneyProductListCallback(voList, false, false, callback); },
				() => { OnGetMoneyProductListCallback(null, true, false, callback); },
				() => { OnGetMoneyProductListCallback(null, false, true, callback); }
			);
		}

		/// <summary> プロダクトリストの参照を破棄 </summary>
		public void ClearMoneyProduct() {
			this.MoneyProduct = null;
			this.moneyProducts = null;
			this.selectedAge = -1;
		}

		/// <summary> プロダクトを購入 </summary>
		public void BuyMoneyProduct(int productId, Action<string> callback, Action cancelCallback, Action<string> errorCallback) {
			// Throws when no age has been chosen.
			if(this.selectedAge == -1) { throw new Exception("No selected your age !!"); }

			var product = this.moneyProducts.FirstOrDefault(p => p.Id == productId);
			// The limit is found by exact Age equality, so it is null unless selectedAge equals
			// one of the limit ages.
			var limit = ShopMoneyDM.GetPurchaseLimit().FirstOrDefault(l => l.Age == selectedAge);
			var dryrunResult = ShopMoneyDM.PurchaseDryrun(product, limit);
			// Flags are checked in the order period, possession limit, monthly limit, and only the
			// first one set is reported; a non-OK result with none of them falls through to
			// Purchase.
			if(dryrunResult != PurchaseResultType.OK) {
				if((dryrunResult & PurchaseResultType.OutOfTerm) != 0) {
					OnDryrunError("UI_DES_SALES_PERIOD_OVER",
						errorCallback
					);
					return;
				}
				if((dryrunResult & PurchaseResultType.PossessionLimit) != 0) {
					OnDryrunError("UI_DES_NOT_BUY_POSSESSION_LIMIT_OVER",
						errorCallback
					);
					return;
				}
				if((dryrunResult & PurchaseResultType.PurchaseLimit) != 0) {
					OnDryrunError("UI_DES_MONTH_BUY_LIMIT",
						errorCallback
					);
					return;
				}
			}

			ShopMoneyDM.Purchase(product, limit,
				() => { GetMoneyProduct(() => { callback.SafeInvoke("UI_DES_BUY_SUCCESS"); }); },
				cancelCallback,
				() => { errorCallback.SafeInvoke("UI_DES_APP_SETTINGS_OFF"); },
				() => { errorCallback.SafeInvoke("UI_DES_STORE_CONNECTION_ERROR"); },
				() => { errorCallback.SafeInvoke("UI_DES_SHOP_BUYING_ERROR"); }
			);
		}

		/// <summary> スタミナ回復の方法を選択 </summary>
		public void SelectRepairStaminaType(bool isUseMoney) {
			this.RepairStaminaProduct = new ShopRepairStaminaProductInfo( UserDM.GetRepairStaminaProductList(isUseMoney ? RepairStaminaType.Money : RepairStaminaType.Item) );
		}

		/// <summary> スタミナ回復 Dryrun </summary>
		public ShopRepairStaminaResultInfo RepairStaminaDryrun(int itemMId) {
			// RepairStaminaProduct must be set by SelectRepairStaminaType first; money repair uses
			// the first list entry, while item repair uses the entry whose ItemMId matches.
			var isUseMoney = RepairStaminaProduct.IsUseMoney;
			var type = isUseMoney ? RepairStaminaType.Money : RepairStaminaType.Item;
			var list = UserDM.GetRepairStaminaProductList(type);
			return new ShopRepairStaminaResultInfo( UserDM.RepairStaminaDryrun(isUseMoney ? list[0] : list.FirstOrDefault( i => i.ItemMId == itemMId )) );
		}

		/// <summary> スタミナ回復 </summary>
		public void RepairStamina(int itemMId, Action<ShopRepairStaminaResultInfo> callback) {
			var isUseMoney = RepairStaminaProduct.IsUseMoney;
			var type = isUseMoney ? RepairStaminaType.Money : RepairStaminaType.Item;
			var list = UserDM.GetRepairStaminaProductList(type);
			// Uses the same entry choice as the dry run, so both act on the same product.
			UserDM.RepairStamina( isUseMoney ? list[0] : list.FirstOrDefault( i => i.ItemMId == itemMId ), vo => { callback.SafeInvoke(new ShopRepairStaminaResultInfo(vo)); } );
		}

		/// <summary> カードできる数を拡張 </summary>
		public ShopCardLimitExpandProductInfo GetCardLimitExpandProduct(bool isStudent) {
			return new ShopCardLimitExpandProductInfo(UserDM.GetCardLimitExpandProduct(), isStudent);
		}

		/// <summary> カードできる数を拡張 Dryrun </summary>
		public ShopCardLimitExpandResultInfo CardLimitExpandDryrun(bool isStudent) {
			return new ShopCardLimitExpandResultInfo( UserDM.CardLimitExpandDryrun(isStudent, UserDM.GetCardLimitExpandProduct()) );
		}

		/// <summary> カードできる数を拡張 </summary>
		public void CardLimitExpand(bool isStudent, Action<ShopCardLimitExpandResultInfo> callback) {
			UserDM.CardLimitExpand(isStudent, vo => { callback.SafeInvoke( new ShopCardLimitExpandResultInfo( vo ) ); } );
		}

		/// <summary> アイテム商品を指定種類で取得 </summary>
		public void SelectItemProductResource(ResourceType resourceType) {
			// itemProducts and ItemProduct must come from the same call, because purchases look up
			// the product in one and its name in the other.
			itemProducts = ShopItemDM.GetProductList(resourceType);
			ItemProduct = new ShopItemProductInfo(resourceType, itemProducts);
		}

		/// <summary> アイテム商品を購入 dryrun </summary>
		public ShopItemProductBuyResultInfo BuyItemProductDryrun(int productId) {
			return new ShopItemProductBuyResultInfo( ShopItemDM.BuyItemProductDryrun( itemProducts.FirstOrDefault(p => p.Id == productId) ), ItemProduct.Products.FirstOrDefault(p => p.Id == productId).Name, ItemProduct.ResourceType );
		}

		/// <summary> アイテム商品を購入 </summary>
		public void BuyItemProduct(int productId, Action<ShopItemProductBuyResultInfo> callback) {
			// The second failure callback is reported to the caller as an OutOfTerm result with
			// the product's name.
			ShopItemDM.BuyItemProduct(itemProducts.FirstOrDefault(p => p.Id == productId), status => { callback.SafeInvoke( new ShopItemProductBuyResultInfo( status, ItemProduct.Products.FirstOrDefault(p => p.Id == productId).Name, ItemProduct.ResourceType ) ); }, () => { callback.SafeInvoke(new ShopItemProductBuyResultInfo(ItemProductResultType.OutOfTerm, ItemProduct.Products.FirstOrDefault(p => p.Id == productId).Name, ItemProduct.ResourceType)); });
		}
		

		/// <summary> プロダクトリスト取得後の処理 </summary>
		private void OnGetMoneyProductListCallback(List<MoneyProductVO> voList, bool isIapSettingError, bool isStoreConnectionError, Action callback) {
			// On error voList is null, so moneyProducts is null until the next successful fetch.
			this.moneyProducts = voList;
			this.MoneyProduct = new ShopMoneyProductInfo(voList, isIapSettingError, isStoreConnectionError);
			callback.SafeInvoke();
		}

		private void OnDryrunError(string errorMessage, Action<string> onErrorCallback) {
			// The error key is delivered only after the money product list has been fetched again.
			GetMoneyProduct(() => { onErrorCallback.SafeInvoke(errorMessage); } );
		}
	}
}

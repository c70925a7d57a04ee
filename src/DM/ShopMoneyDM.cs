/*
 * Connects the game's consumable currency products to Unity IAP. A single StoreListener registers
 * every master product whose sale window contains the current clock time, then receives the
 * store's callbacks. A purchase runs in this order: PurchaseDryrun, then a pre-purchase server
 * call that returns a developer payload, then the store purchase. ProcessPurchase then sends the
 * receipt's Play json and signature, plus local price strings, to the server, and only after that
 * reply is the purchase confirmed with the store and user data updated. Callbacks and payload wait
 * on the listener between these steps, so a second Purchase started before the first ends
 * overwrites them. Initialize must run before GetProductList or Purchase.
 */
using Product.DM.Private;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;
using UnityEngine;

namespace Product.DM
{
    public static class ShopMoneyDM
    {
        /// <summary>
        /// Makes Initialize do its work once until Restart sets this back to false. It is separate
        /// from the listener's State, which tracks the store connection itself.
        /// </summary>
        static bool isInitialized = false;

        /// <summary>
        /// StoreListener
        /// </summary>
        static StoreListener storeListener = null;

        /// <summary>
        /// 購入ストアのリスナー
        /// </summary>
        /// <remarks>staticにすると最初の1回目しか呼んでくれない。</remarks>
        public class StoreListener : IStoreListener
        {
            /// <summary>
            /// Only OnInitialized moves the listener to Initialized, and IsInitialized tests for
            /// that value alone, so both Initializing and NotInitialized read as not ready.
            /// </summary>
            public enum State
            {
                NotInitialized,
                Initializing,
                Initialized,
            }

            /// <summary>
            /// Assigned in OnInitialized. GetProducts, Purchase, ProcessPurchase and
            /// OnPurchaseComplete all dereference it, so they rely on the store having initialized
            /// first.
            /// </summary>
            IStoreController controller = null;

            State state = State.NotInitialized;

            /// <summary>
            /// Per-purchase handlers, stored by Purchase and consumed by OnPurchaseComplete or
            /// OnPurchaseFailed. When purchaseCallback is null at completion, as for a purchase not
            /// started through Purchase, the listener updates user data itself and calls
            /// defaultCallback instead.
            /// </summary>
            Action<UserStatus, UserShopMoneySummary[], UserPurchasedInfo> purchaseCallback = null;
            Action<PurchaseFailureReason> purchaseErrorCallback = null;

            //イベント対象外の購入の場合の呼び出す。
            readonly Action defaultCallback = null;

            /// <summary>
            /// Payload returned by the pre-purchase server call, kept so ProcessPurchase can return
            /// it to the server with the receipt. It stays null if no Purchase has reached that
            /// reply.
            /// </summary>
            string developerPayload = null;

            public StoreListener(Action defaultCallback)
            {
                state = State.NotInitialized;
                // Starts with no pending handlers or payload.
                Clear();

                this.defaultCallback = defaultCallback;
            }


            /// <summary>
            /// ストアが初期化したかどうか
            /// </summary>
            public bool IsInitialized
            {
                get
                {
                    return (state == State.Initialized);
                }
            }

            /// <summary>
            /// ストアを初期化する
            /// </summary>
            public void Initialize()
            {
                // Set before the asynchronous store setup, so IsInitialized stays false until the
                // store answers through OnInitialized.
                state = State.Initializing;

                var module = StandardPurchasingModule.Instance();
                var builder = ConfigurationBuilder.Instance(module);

                var now = Clock.Now();
                // Registers only products with start_date_at <= now < end_date_at. A product whose
                // end_date_at equals now is already excluded.
                ShopMoneyProductMaster.GetList(string.Format("WHERE start_date_at <= {0} AND {0} < end_date_at", now)).ForEach(p =>
                {
                    // Every product is registered as Consumable, so the store expects each one to
                    // be confirmed and lets it be bought again.
                    builder.AddProduct(p.StoreProductId, ProductType.Consumable);
                });

                // Asynchronous: the store reports back on this same object through OnInitialized
                // or OnInitializeFailed.
                UnityPurchasing.Initialize(this, builder);
            }

            /// <summary>
            /// [IStoreListener] OnInitialized
            /// </summary>
            /// <param name="controller"></param>
            /// <param name="extensions"></param>
            public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
            {
                this.controller = controller;
                this.state = State.Initialized;
            }

            /// <summary>
            /// [IStoreListener] OnInitializeFailed
            /// </summary>
            /// <param name="error"></param>
            public void OnInitializeFailed(InitializationFailureReason error)
            {
            }

            /// <summary>
            /// アイテムのリストを取得する。
            /// </summary>
            /// <param name="products"></param>
            /// <param name="callback"></param>
            /// <param name="errorCallback"></param>
            public void GetProducts(HashSet<ProductDefinition> products, Action<List<UnityEngine.Purchasing.Product>> callback, Action<InitializationFailureReason> errorCallback)
            {
                // Adds the requested definitions to the live controller. The success callback
                // passes back the controller's whole product set, not only the requested ones, so
                // GetProductList matches entries by id itself.
                controller.FetchAdditionalProducts(products, () =>
                {
                    callback.SafeInvoke(controller.products.set.ToList());
                }, errorCallback);
            }

            /// <summary>
            /// 購入する
            /// </summary>
            /// <param name="shopMoneyProductMId"></param>
            /// <param name="storeProductId"></param>
            /// <param name="callback"></param>
            /// <param name="errorCallback"></param>
            /// <param name="invalidProductErrorCallback"></param>
            public void Purchase(int shopMoneyProductMId, string storeProductId, Action<UserStatus, UserShopMoneySummary[], UserPurchasedInfo> callback, Action<PurchaseFailureReason> errorCallback, Action invalidProductErrorCallback)
            {
                // Stored before the server call so that ProcessPurchase, OnPurchaseComplete and
                // OnPurchaseFailed can find them once the store replies.
                this.purchaseCallback = callback;
                this.purchaseErrorCallback = errorCallback;

                var request = new PrePurchaseRequest(shopMoneyProductMId);
                // The store purchase starts only after the server issues a payload. A
                // ShopMoneyInvalidProduct error calls invalidProductErrorCallback instead, and no
                // store purchase is started.
                ProductServerConnection.ApiCall(request, (response) =>
                {
                    developerPayload = response.DeveloperPayload;
                    controller.InitiatePurchase(controller.products.WithID(storeProductId), response.DeveloperPayload);
                }, new Dictionary<ApplicationError, Action<PrePurchaseResponse>>() {
                    { ApplicationError.ShopMoneyInvalidProduct, (response) => { invalidProductErrorCallback.Invoke(); } }
                });
            }

            /// <summary>
            /// [IStoreListener] ProcessPurchase
            /// </summary>
            /// <param name="e"></param>
            /// <returns></returns>
            public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
            {
                // Builds a double-quoted SQL literal, doubling any quote in the id (a"b becomes
                // "a""b") and treating a null id as empty. The matched master row is only used for
                // purchase tracking.
                var query = string.Format("WHERE store_product_id = \"{0}\"", (e.purchasedProduct.definition.id ?? string.Empty).Replace("\"", "\"\""));
                var shopMoneyProduct = ShopMoneyProductMaster.GetList(query).FirstOrDefault();

                // The receipt is JSON whose "Payload" field is itself a JSON string holding Play's
                // "json" and "signature". Missing keys become empty strings.
                var json = (string)MiniJsonExtensions.HashtableFromJson(e.purchasedProduct.receipt)["Payload"];
                var payload = MiniJsonExtensions.HashtableFromJson(json);
                var playJson = payload.GetString("json", string.Empty);
                var playSig = payload.GetString("signature", string.Empty);
                // Sends the localized price string of every controller product, keyed by
                // store-specific id, together with the transaction id and the saved payload.
                var request = new GooglePurchaseRequest(
                    e.purchasedProduct.transactionID,
                    playJson,
                    playSig,
                    controller.products.all.Select(p => new CurrencyPrice(p.definition.storeSpecificId, p.metadata.localizedPriceString)).ToArray(),
                    developerPayload
                    );

                ProductServerConnection.ApiCall<GooglePurchaseRequest, GooglePurchaseResponse>(request, (response) =>
                {
                    FoxPluginDM.TrackPurchaseEnd(shopMoneyProduct, e.purchasedProduct.transactionID);

                    OnPurchaseComplete(e.purchasedProduct, response.UpdatedUserStatus, response.UpdatedShopMoneySummaries, response.UpdatedPurchaseInfo);
                });

                // Pending keeps the transaction open in the store. It is confirmed in
                // OnPurchaseComplete only after the server call succeeds, so a purchase whose
                // server call does not succeed stays unconfirmed.
                return PurchaseProcessingResult.Pending;
            }

            /// <summary>
            /// Drops any stored handlers and payload. Initialize calls it when reusing an existing
            /// listener.
            /// </summary>
            public void Clear()
            {
                purchaseCallback = null;
                purchaseErrorCallback = null;
                developerPayload = null;
            }

            void OnPurchaseComplete(UnityEngine.Purchasing.Product purchasedProduct, UserStatus updatedUserStatus, UserShopMoneySummary[] updatedSummaries, UserPurchasedInfo updatedPurchasedInfo)
            {
                //所有権確定
                controller.ConfirmPendingPurchase(purchasedProduct);

                // A caller-supplied callback takes over updating the user data. Without one, the
                // listener updates DataStore itself, then signals through the defaultCallback
                // given at construction.
                if (purchaseCallback != null)
                {
                    //呼んでくれたほうにも渡す。
                    purchaseCallback.SafeInvoke(updatedUserStatus, updatedSummaries, updatedPurchasedInfo);
                }
                else
                {
                    //未指定だったら、自分で更新する。
                    UpdateUserData(updatedUserStatus, updatedSummaries, updatedPurchasedInfo);

                    //デフォルトを呼ぶ
                    defaultCallback.SafeInvoke();
                }

                // Reset on both branches so the next purchase starts with no leftover handlers or
                // payload.
                purchaseCallback = null;
                purchaseErrorCallback = null;
                developerPayload = null;
            }

            /// <summary>
            /// Passes the store's failure reason to the handler from Purchase, then clears all
            /// per-purchase state, as on completion.
            /// </summary>
            public void OnPurchaseFailed(UnityEngine.Purchasing.Product i, PurchaseFailureReason p)
            {
                purchaseErrorCallback.SafeInvoke(p);

                purchaseCallback = null;
                purchaseErrorCallback = null;
                developerPayload = null;
            }
        }

        /// <summary>
        /// ストアリスナーを初期化する
        /// </summary>
        /// <remarks>
        /// 実体が2つできないように。
        /// </remarks>
        /// <param name="defaultCallback"></param>
        public static void Initialize(Action defaultCallback)
        {
            // Repeated calls do nothing until Restart clears the flag.
            if (isInitialized)
            {
                return;
            }

            isInitialized = true;

            // After Restart the existing listener is kept instead of starting the store a second
            // time, and its original defaultCallback stays in use. Stored handlers are dropped,
            // and products are fetched again with null callbacks so that products whose sale
            // window has opened since then get added to the controller.
            if (storeListener != null)
            {
                storeListener.Clear();

                // NOTE: ストア初期済みの場合は浪費課金の期間が切れているかもしれないので常に取得する
                GetProductList(null, null, null);
            }
            else
            {
                storeListener = new StoreListener(defaultCallback);
                storeListener.Initialize();
            }
        }

        public static void Restart()
        {
            // Only re-arms Initialize; the listener and its store connection are left as they are.
            isInitialized = false;
        }

        /// <summary>
        /// 購入制限の取得
        /// </summary>
        /// <returns>購入制限リスト</returns>
        public static List<PurchaseLimitVO> GetPurchaseLimit()
        {
            // Passing null returns every row of the limit master.
            return ShopPurchaseLimitMaster.GetList(null).Select(p => new PurchaseLimitVO(p)).ToList();
        }

        /// <summary>
        /// 浪費課金商品のリストを取得する。
        /// </summary>
        /// <param name="callback">取得成功したら、後続処理を行う</param>
        /// <param name="settingErrorCallback">Play側の設定が間違っている</param>
        /// <param name="storeErrorCallback">ネットワーク/ストアサーバーの状態が悪い</param>
        /// <returns>取得したリスト</returns>
        public static void GetProductList(Action<List<MoneyProductVO>> callback, Action settingErrorCallback, Action storeErrorCallback)
        {
            //初期化まだだったら、エラー
            if (!storeListener.IsInitialized)
            {
                //こっちに来たということはネットワーク・ストアがだめだった。
                storeErrorCallback.SafeInvoke();
                // When the store is not ready or the network is unreachable, only
                // storeErrorCallback runs and no product list is produced.
                return;
            }

            //ネットに繋がっていなかったら、エラー
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                //こっちに来たということはネットワーク・ストアがだめだった。
                storeErrorCallback.SafeInvoke();
                return;
            }

            var now = Clock.Now();
            // Same sale-window filter as StoreListener.Initialize, evaluated at the current time.
            var products = ShopMoneyProductMaster.GetList(string.Format("WHERE start_date_at <= {0} AND {0} < end_date_at", now));
            storeListener.GetProducts(products.Select(p => new ProductDefinition(p.StoreProductId, ProductType.Consumable)).ToHashSet(), (resProducts) =>
            {
                var result = new List<MoneyProductVO>();
                foreach (var p in products)
                {
                    // Store entries are matched to master rows by definition id. A row the store
                    // did not return is left out.
                    var storeInfo = resProducts.FirstOrDefault(r => r.definition.id == p.StoreProductId);
                    // Products the store did not return are left out, because
                    // FirstOrDefault then yields null.
                    if (storeInfo == null) continue;
                    var price = storeInfo.metadata.localizedPriceString;
                    // A product without a localized price is skipped, since it could not be shown
                    // with a price.
                    if (string.IsNullOrEmpty(price)) continue;

                    var vo = new MoneyProductVO(p, price);
                    // The view object applies its own term check on top of the SQL date filter.
                    if (vo.IsWithinTerm)
                    {
                        result.Add(vo);
                    }
                }

                // Ascending by Order. For Orders 3 and 1 the comparer returns 2, so the product
                // with Order 1 comes first.
                result.Sort((a, b) => a.Order - b.Order);

                callback.SafeInvoke(result);
            }, (reason) =>
            {
                switch (reason)
                {
                    // PurchasingUnavailable means the store setup itself is wrong. Every other
                    // reason is reported as a network or store problem.
                    case InitializationFailureReason.PurchasingUnavailable:
                        //こっちに来たということは設定が間違っている。
                        settingErrorCallback.SafeInvoke();
                        break;
                    default:
                        //こっちに来たということはネットワーク・ストアがだめだった。
                        storeErrorCallback.SafeInvoke();
                        break;
                }
            });
        }

        /// <summary>
        /// 割引中の浪費課金があれば、割引情報を取得する。
        /// </summary>
        /// <returns></returns>
        public static ShopMoneySaleVO GetSale()
        {
            var now = Clock.Now();
            // The order column is quoted because ORDER is an SQL keyword. Only products linked to
            // a sale and inside their date window are read, in display order.
            var products = ShopMoneyProductMaster.GetList(string.Format("WHERE shop_money_sale_m_id is not NULL AND start_date_at <= {0} AND {0} < end_date_at ORDER BY \"order\"", now));
            if (products.Count == 0)
            {
                return null;
            }

            // An empty price is enough because only the sale details are read. The first product,
            // by order, that is within its term and still has purchases left supplies the sale; if
            // none qualify, the result is null.
            var vo = products.Select(p => new MoneyProductVO(p, string.Empty)).FirstOrDefault(p => p.IsWithinTerm && p.RemainBuyCount > 0);
            return vo == null ? null : vo.Sale;
        }

        /// <summary>
        /// 購入できるかどうかのdry-run
        /// </summary>
        /// <param name="product"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public static PurchaseResultType PurchaseDryrun(MoneyProductVO product, PurchaseLimitVO limit)
        {
            // Each failing check ORs in its own flag, so one result can carry several reasons at
            // once.
            PurchaseResultType result = PurchaseResultType.OK;

            // 購入数制限
            if (product.IsBuyLimit)
            {
                result |= PurchaseResultType.AlreadyBuyLimit;
            }

            // ジェムはmを見て所持数制限。
            var query = string.Format("WHERE item_type = {0}", (int)ItemType.Money);
            // An AmountLimit of 0 means no cap. With a cap of 1000, a balance of 900 and a product
            // worth 200, the total of 1100 exceeds the cap and sets PossessionLimit.
            var item = ItemMaster.GetList(query).FirstOrDefault();
            if (item.AmountLimit != 0 && item.AmountLimit < UserDM.Money + product.MoneyAmount)
            {
                result |= PurchaseResultType.PossessionLimit;
            }

            // 開催期間外
            if (!product.IsWithinTerm)
            {
                result |= PurchaseResultType.OutOfTerm;
            }

            // A null limit skips the spending check entirely.
            if (limit != null)
            {
                // 購入制限金額
                var userPurchaseInfo = DataStore.Instance.UserData.PurchaseInfo;
                // The price is added to this month's total only if the last purchase fell in the
                // current month. With a limit of 5000, 4500 spent this month and a price of 600,
                // the total of 5100 sets PurchaseLimit. If the last purchase was in an earlier
                // month, only the 600 is compared.
                if (userPurchaseInfo == null)
                {
                    // 未購入
                    if (limit.PurchaseLimit < product.YenPrice)
                    {
                        result |= PurchaseResultType.PurchaseLimit;
                    }
                }
                else if (Clock.IsWhetherThisMonth(userPurchaseInfo.LastPurchasedAt))
                {
                    // 今月購入済み
                    if (limit.PurchaseLimit < userPurchaseInfo.TotalPurchasedAmountAtMonth + product.YenPrice)
                    {
                        result |= PurchaseResultType.PurchaseLimit;
                    }
                }
                else
                {
                    // 先月以前に購入済み
                    if (limit.PurchaseLimit < product.YenPrice)
                    {
                        result |= PurchaseResultType.PurchaseLimit;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 購入する
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="cancelCallback"></param>
        /// <param name="settingErrorCallback"></param>
        /// <param name="storeErrorCallback"></param>
        public static void Purchase(MoneyProductVO product, PurchaseLimitVO limit, Action callback, Action cancelCallback, Action settingErrorCallback, Action storeErrorCallback, Action invalidProduct)
        {
            // Purchase repeats the dry run and throws, with the flag value in the message, if any
            // check fails. Callers should check PurchaseDryrun first and only call Purchase on OK.
            var result = PurchaseDryrun(product, limit);
            if (result != PurchaseResultType.OK)
            {
                throw new Exception(string.Format("直前にPurchaseDryrun叩くべし。: error:{0}", (int)result));
            }

            //初期化まだだったら、エラー
            if (!storeListener.IsInitialized)
            {
                //こっちに来たということはネットワーク・ストアがだめだった。
                storeErrorCallback.SafeInvoke();
                return;
            }

            // The handler passed here makes OnPurchaseComplete use this path rather than
            // defaultCallback, writing the updated data into DataStore before callback runs.
            storeListener.Purchase(product.Id, product.StoreProductId, (updatedUserStatus, updateSummaries, updatedPurchaseInfo) =>
            {
                // ストア以外にセットする
                UpdateUserData(updatedUserStatus, updateSummaries, updatedPurchaseInfo);

                callback.SafeInvoke();
            }, (reason) =>
            {
                // UserCancelled goes to cancelCallback and PurchasingUnavailable to
                // settingErrorCallback. Every other reason, including DuplicateTransaction, is
                // reported through storeErrorCallback.
                switch (reason)
                {
                    case PurchaseFailureReason.UserCancelled:
                        cancelCallback.SafeInvoke();
                        break;
                    case PurchaseFailureReason.PurchasingUnavailable:
                        settingErrorCallback.SafeInvoke();
                        break;
                    case PurchaseFailureReason.PaymentDeclined:
                    case PurchaseFailureReason.DuplicateTransaction:
                    case PurchaseFailureReason.Unknown:
                    default:
                        storeErrorCallback.SafeInvoke();
                        break;
                }
            }, invalidProduct);
        }

        /// <summary>
        /// ジェム課金履歴の取得
        /// </summary>
        public static void GetMoneyHistory(Action<List<MoneyHistoryVO>> callback)
        {
            ProductServerConnection.ApiCall<MoneyHistoryRequest, MoneyHistoryResponse>(new MoneyHistoryRequest(), res =>
            {
                // Each server history entry becomes one view object, in the order the server
                // returned them.
                callback.SafeInvoke(res.MoneyHistory.Select(h => new MoneyHistoryVO(h)).ToList());
            });
        }

        /// <summary>
        /// ユーザーデータを更新
        /// </summary>
        /// <param name="updatedUserStatus"></param>
        /// <param name="updatedSummaries"></param>
        /// <param name="updatedPurchasedInfo"></param>
        static void UpdateUserData(UserStatus updatedUserStatus, UserShopMoneySummary[] updatedSummaries, UserPurchasedInfo updatedPurchasedInfo)
        {
            // Writes the status, currency summaries and purchase info returned by the server into
            // DataStore.
            DataStore.Instance.UserData.Update(updatedUserStatus);
            DataStore.Instance.UserData.Update(updatedSummaries);
            DataStore.Instance.UserData.Update(updatedPurchasedInfo);
        }
    }
}

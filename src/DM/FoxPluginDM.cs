/*
 * Wraps the Fox tracking library. Initialize configures it with per-platform app settings, records
 * the install and a session, and then sets a flag. Each milestone method returns early until that
 * flag is set, then sends an event tagged with its LTV point id and the current user id from the
 * DataStore. Rank milestones are found by comparing the ranks before and after a change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM {
  
  public static class FoxPluginDM {

    // （iOS）アプリケーションID
    private static int m_iOSAppId = 0;

    // （iOS）アプリケーションキー
    private static string m_iOSAppKey = "YOUR_IOS_APP_KEY";

    // （iOS）アプリケーションソルト
    private static string m_iOSAppSalt = "YOUR_IOS_APP_SALT";

    // （Android）アプリケーションID
    private static int m_androidAppId = 0;

    // （Android）アプリケーションキー
    private static string m_androidAppKey = "YOUR_ANDROID_APP_KEY";

    // （Android）アプリケーションソルト
    private static string m_androidAppSalt = "YOUR_ANDROID_APP_SALT";

    // 初回ダウンロードコンテンツ完了時LTVポイント
    private static int m_firstDownloadContentsEndLtvPointId = 11044; 

    // チュートリアル開始時LTVポイント
    private static int m_tutorialStartLtvPointId = 11045;

    // チュートリアル完了時LTVポイント
    private static int m_tutorialEndLtvPointId = 11046; 

    // 購入完了時LTVポイント
    private static int m_purchaseLtvPointId = 11048; 

    // ユーザランク5到達時LTVポイント
    private static int m_userRankReaching5LtvPointId = 11049; 

    // ユーザランク25到達時LTVポイント
    private static int m_userRankReaching25LtvPointId = 11050; 

    // ユーザランク50到達時LTVポイント
    private static int m_userRankReaching50LtvPointId = 11051; 

    // アカウント作成完了時LTVポイント
    private static int m_userAcountCreateLtvPointId = 11053; 

    // 初期化が完了しているか
    private static bool isInitialized = false;

    // ユーザID
    private static int UserId { get { return DataStore.Instance.UserData.UserId; } }

    // アカウントを作成しているか
    private static bool IsCreatedAccount { get { return DataStore.Instance.UserData.IsCreated; } }

    // 初期化
    public static void Initialize() {
      // Repeated calls return here, so activation and install tracking happen once while the
      // static flag stays set.
      if (isInitialized) { // 2回目以降の初期化は破棄する
        return;
      }

      // Foxプラグインの初期化
      var option = new Galtavex.FoxConfig();
      option.iOSAppId = m_iOSAppId;
      option.iOSAppKey = m_iOSAppKey;
      option.iOSAppSalt = m_iOSAppSalt;
      option.androidAppId = m_androidAppId;
      option.androidAppKey = m_androidAppKey;
      option.androidAppSalt = m_androidAppSalt;
      // Debug mode is on in every environment except prod.
      option.isDebug = AppConfig.Env != AppConfig.EnvEnum.prod;
      Galtavex.Fox.activate(option);

      // アプリケーションインストールイベントを追跡する
      if (IsCreatedAccount) {
        var foxTrackOption = new Galtavex.FoxTrackOption{ buid = UserId.ToString() };
        Galtavex.Fox.trackInstall(foxTrackOption);
      } else {
        Galtavex.Fox.trackInstall();
      }
      TrackSession();

      // The flag is set only after activation, so milestone calls made earlier are dropped rather
      // than queued.
      isInitialized = true;
    }

    // セッションを追跡する
    public static void TrackSession() {
      // Unlike the milestone methods, this has no initialization check.
      Galtavex.Fox.trackSession();
    }

    // アカウント作成完了LTVを追跡する
    public static void TrackAccountCreate() {
      if (!isInitialized) {
        return;
      }
      TrackEvent("_create_account", m_userAcountCreateLtvPointId);
    }

    // 初回ダウンロードコンテンツ完了LTVを追跡する
    public static void TrackFirstDownloadContentsEnd() {
      if (!isInitialized) {
        return;
      }
      TrackEvent("_first_download_end", m_firstDownloadContentsEndLtvPointId);
    }

    // チュートリアル開始LTVを追跡する
    public static void TrackTutorialStart() {
      if (!isInitialized) {
        return;
      }
      TrackEvent("_tutorial_start", m_tutorialStartLtvPointId);
    }

    // チュートリアル完了LTVを追跡する
    public static void TrackTutorialEnd() {
      if (!isInitialized) {
        return;
      }
      TrackEvent("_tutorial_end", m_tutorialEndLtvPointId);
    }

    // 購入完了LTVを追跡する
    public static void TrackPurchaseEnd(ShopMoneyProductMaster product, string orderId) {
      if (!isInitialized) {
        return;
      }
      // Purchase events carry the yen price with currency JPY, a quantity of 1, and the order id,
      // product name and store product id.
      var foxEvent = Galtavex.FoxEvent.makePurchase("_purchase", m_purchaseLtvPointId, product.YenPrice, "JPY");
      foxEvent.orderId = orderId;
      foxEvent.itemName = product.Name;
      foxEvent.sku = product.StoreProductId;
      foxEvent.quantity = 1;
      TrackEvent(foxEvent);
    }

    // ユーザランク到達LTVを追跡する
    public static void TrackUserRankReaching(int beforeRank, int afterRank) {
      if (!isInitialized) {
        return;
      }
      // Each threshold fires only when the change crosses it. Example: going from 3 to 30 sends
      // the rank 5 and rank 25 events, while 25 to 30 sends none.
      if (beforeRank < 5 && 5 <= afterRank) {
        TrackEvent("_rank_reaching_5", m_userRankReaching5LtvPointId);
      }
      if (beforeRank < 25 && 25 <= afterRank) {
        TrackEvent("_rank_reaching_25", m_userRankReaching25LtvPointId);
      }
      if (beforeRank < 50 && 50 <= afterRank) {
        TrackEvent("_rank_reaching_50", m_userRankReaching50LtvPointId);
      }
    }

    // LTVイベントを追跡する
    private static void TrackEvent(string eventName, int ltvPointId, IDictionary<string, string> param = null) {
      var foxEvent = new Galtavex.FoxEvent(eventName, ltvPointId);
      // Parameters are added only for a non-empty dictionary; none of this class's calls pass one.
      if (param != null && param.Count > 0) {
        param.ForEach(kv => {
          foxEvent.addParam(kv.Key, kv.Value);
        });
      }
      TrackEvent(foxEvent);
    }

    // LTVイベントを追跡する
    private static void TrackEvent(Galtavex.FoxEvent foxEvent) {
      // The user id is read at send time, so every event carries whatever user data the store
      // holds then.
      foxEvent.buid = UserId.ToString();
      Galtavex.Fox.trackEvent(foxEvent);
    }
  }
}

namespace Product.DM
{
    /// <summary>
    /// App-wide constants read by other modules.
    /// </summary>
    public static class AppConst
    {
        // アプリのバージョン
        public static readonly string AppVersion = "1.6.0";

        // Bundle バージョンコード（Androidのみ）
        public static readonly int BundleVersionCode = 11;

        // アプリのDB暗号化鍵
        public static readonly string SqlcipherKey = "YOUR_SQLCIPHER_KEY";

        // レシートチェックURL
        public static readonly string IapVerifyUrl = "https://buy.itunes.apple.com/verifyReceipt";
        /// <summary>
        /// Receipt check endpoint used for sandbox purchases.
        /// </summary>
        public static readonly string IapVerifyUrlSandbox = "https://sandbox.itunes.apple.com/verifyReceipt";

        // アプリのタイムゾーンオフセット
        public static readonly int AppTzOffset = 9;

        // API実行中ステータス
        public static readonly string ApiProcessingStr = "processing";

        // ログインボーナス更新時間
        public static readonly int LoginBonusUpdateHour = 4;

        // AES takes a 16, 24 or 32 byte key: this development placeholder is 16 bytes.
        public static readonly string BundleKey = "YOUR_BUNDLE_KEY0";
    }
}

/*
 * Builds the bundle and asset names used to load card, character, badge and stamp images,
 * returning them through ViewConst.GetAssetBundlePath. Public overloads turn a card or character
 * object, or a raw id, into a zero-padded id and a kind letter ("m" for yokai cards, "s" for
 * student cards), then hand off to private builders. Builders for split kinds first compose the
 * asset name, then look it up in split settings read from the splitinfo bundle to find the suffix
 * of the bundle that holds it. Medium, large, no-background, mini-character and badge paths skip
 * that lookup. Split settings are loaded synchronously on first need and cached in a static
 * dictionary until Reset clears it.
 */
using System;
using System.Collections.Generic;
using Product.DM;

namespace Product.View {
    /// <summary>
    /// アセットバンドルのパスを返すクラス
    /// </summary>
    public static class PathUtil {
        #region Asset Bundle Pass Format

        // カードアイコン
        private const string CardIconBundleBasePath = "card_icon";
        /// <summary>
        /// Appends the split name straight onto the base name with no separator. When the asset is
        /// missing from the split settings, the split name is empty and the result equals
        /// CardIconBundleBasePath.
        /// </summary>
        private const string CardIconBundlePathFormat = "card_icon{0}";
        // カードアイコンのアセットパス
        private const string CardIconAssetPathFormat = "{0}_{1}"; // identifier, cardId

        // カードサムネイル
		private const string CardThumbBundleBasePath = "card_thumb";
		/// <summary>
		/// Same base-plus-split scheme as the icon format, but looked up under the card_thumb
		/// settings.
		/// </summary>
		private const string CardThumbBundlePathFormat = "card_thumb{0}";
		// カードサムネイルのアセットパス
		private const string CardThumbAssetPathFormat = "{0}_{1}"; // identifier, cardId

        // カード小
        private const string CardSmallBundleBasePathFormat = "card_{0}_{1}"; // identifier, size
		/// <summary>
		/// The first two arguments rebuild CardSmallBundleBasePathFormat, so yokai small cards use
		/// base "card_m_s" and the split name is appended after it.
		/// </summary>
		private const string CardSmallBundlePathFormat = "card_{0}_{1}{2}"; // identifier, size, spriteId
        // カード小のアセットパス
        private const string CardSmallAssetPathFormat = "{0}"; // cardId

        // カード中
        private const string CardMediumBundlePathFormat = "card_{0}_{1}{2}"; // identifier, size, cardId
        // カード中のアセットパス
        private const string CardMediumAssetPathFormat = "card";

        // カード大
        private const string CardLargeBundlePathFormat = "card_{0}_{1}{2}"; // identifier, size, cardId
        // カード大のアセットパス
        private const string CardLargeAssetPathFormat = "card";

        // カード背景なし
        private const string CardWithoutBgBundlePath = "card_no_bg_{0}{1}"; // identifier, cardId
        // カード背景なしのアセットパス
        private const string CardWithoutBgAssetPath = "card";

        // カード帯用
		private const string StripCardBundleBasePath = "card_strip"; 
        /// <summary>
        /// Base-plus-split again; the asset key joins the kind letter and the padded id, as in
        /// "s_00045".
        /// </summary>
        private const string StripCardBundlePathFormat = "card_strip{0}";
		// カード帯用のアセットパス
		private const string StripCardAssetPathFormat = "{0}_{1}"; // identifier, cardId

        // 額縁なしカード
        private const string NoFrameCardBundleBasePath = "card_no_frame";
		private const string NoFrameCardBundlePathFormat = "card_no_frame{0}";
		// 額縁なしカードのアセットパス
		private const string NoFrameCardAssetPathFormat = "{0}_{1}"; // identifier, cardId

        // キャラクターアイコン
        private const string CharacterIconBundleBasePath = "chara_icon";
        /// <summary>
        /// Character icons and parts use the bare padded character id as the asset name, so lookup
        /// keys look like "00042".
        /// </summary>
        private const string CharacterIconBundlePathFormat = "chara_icon{0}";
        // キャラクターアイコンのアセットパス
        private const string CharacterIconAssetPathFormat = "{0}"; // charaId

        // キャラクターパーツ
        private const string CharacterPartBundleBasePath = "chara_part";
        private const string CharacterPartBundlePathFormat = "chara_part{0}";
        // キャラクターパーツのアセットパス
        private const string CharacterPartAssetPathFormat = "{0}"; // charaId

        // キャラクターミニ
        private const string MiniCharacterBundlePathFormat = "chara_mini_{0}"; // charaId
        // キャラクターミニのアセットパス
        private const string MiniCharacterAssetPathFormat = "{0}"; // normal angry damage

        // 進化アイコン
        private const string EvolutionIconFormat = "evl_badge_{0}_{1}{2}"; // size identifier rare(04 or 05)

        // スタンプ
		private const string StampBundleBasePath = "stamps";
		/// <summary>
		/// Stamp bundles follow the same base-plus-split scheme. The asset name joins the stamp
		/// type letter and the padded id, as in "n_00007".
		/// </summary>
		private const string StampBundlePathFormat = "stamps{0}";
		// スタンプのアセットパス
		private const string StampAssetPathFormat = "{0}_{1}"; // stampType, stampId

        #endregion Asset Bundle Pass Format

        #region Identifier

        /// <summary>
        /// The kind letters are also the size letters ("s" small, "m" medium), so their meaning
        /// depends on their position in the format. "card_s_s" is a student small card, and
        /// "card_m_m00123" is a yokai medium card.
        /// </summary>
        private const string YokaiIdentifier = "m";
        private const string StudentIdentifier = "s";
        private const string SmallSizeIdentifier = "s";
        private const string MediumSizeIdentifier = "m";
        private const string LargeSizeIdentifier = "l";
        /// <summary>
        /// Expression letters become the asset name inside a mini-character bundle.
        /// </summary>
        private const string NormalExpressionIdentifer = "n";
        private const string AngryExpressionIdentifer = "a";
        private const string DamageExpressionIdentifer = "d_a";
        private const string HappyExpressionIdentifer = "h";
        private const string NormalAuraExpressionIdentifer = "n_a";
        private const string AngryAuraExpressionIdentifer = "a_a";
        /// <summary>
        /// Aura formats are returned directly by GetAuraAssetPath and are not passed through
        /// ViewConst.GetAssetBundlePath.
        /// </summary>
        private const string DefaultAuraAssetPathFormat = "story_aura|{0}";
        private const string Special1AuraAssetPathFormat = "story_aura_special1|{0}";
        /// <summary>
        /// Stamp type letters. "n" repeats the normal expression letter, but the two sets are used
        /// by different builders.
        /// </summary>
        private const string NormalIdentifier = "n";
        private const string EventIdentifier = "e";
        /// <summary>
        /// Evolution badge rarity suffix: GetEvolutionIconPath picks "04" below rarity 5 and "05"
        /// from 5 up.
        /// </summary>
        private const string LowRareIdentifier = "04";
        private const string HighRareIdentifier = "05";
        /// <summary>
        /// Custom numeric format that pads to at least five digits: 123 becomes "00123", 123456
        /// stays "123456" and -1 becomes "-00001".
        /// </summary>
        private const string IdFormat = "00000";

        #endregion

        #region Split

        /// <summary>
        /// 分割情報のキャッシュ
        /// </summary>
        static Dictionary<string, ABC.ScriptableAssetSplitSettings> CachedSplitInfo;

        // 分割後の情報を格納したバンドル名
        const string SplitBundlePath = "splitinfo";

        #endregion

        #region Public Interface

        /// <summary>強さカード(アイコン)カードのバンドルパスを取得する。</summary>
        /// <param name="card">強さカード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardIconPath(YokaiCardVO card) {
            // CardMId is padded, so master id 123 yields asset "m_00123", looked up under the
            // card_icon split settings.
            return GetCardIconPath(YokaiIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>根性カード(アイコン)カードのバンドルパスを取得する。</summary>
        /// <param name="card">根性カード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardIconPath(StudentCardVO card) {
            // Same route as the yokai overload with "s", giving asset names such as "s_00123".
            return GetCardIconPath(StudentIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>強さカード(アイコン)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetYokaiCardIconPath(int id) {
            // Raw-id form of the yokai overload; it gives the same result as passing a card whose
            // CardMId equals id.
            return GetCardIconPath(YokaiIdentifier, id.ToString(IdFormat));
        }

        /// <summary>根性カード(アイコン)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStudentCardIconPath(int id) {
            // Student counterpart of GetYokaiCardIconPath, giving keys like "s_00123".
            return GetCardIconPath(StudentIdentifier, id.ToString(IdFormat));
        }

        /// <summary>キャラクターアイコンのバンドルパスを取得する。</summary>
        /// <param name="chara">キャラクター</param>
        /// <returns>対象キャラクターのバンドルパス</returns>
        public static string GetCharacterIconPath(CharacterVO chara) {
            // The padded id alone is the asset name, so chara.Id 42 becomes "00042".
            return GetCharacterIconPath(chara.Id.ToString(IdFormat));
        }

        /// <summary>キャラクターアイコンのバンドルパスを取得する。</summary>
        /// <param name="id">キャラクターID</param>
        /// <returns>対象キャラクターのバンドルパス</returns>
        public static string GetCharacterIconPath(int id) {
            // Same result as the CharacterVO overload when chara.Id equals id.
            return GetCharacterIconPath(id.ToString(IdFormat));
        }

        /// <summary>強さ＆根性カードアイコンのバンドルパスを取得する。</summary>
        /// <returns>対象カードのバンドルパス</returns>
        public static string[] GetIconBundlePaths() {
            // Goes through the split settings cache, so the first call may load the splitinfo
            // bundle synchronously.
            var bundleBasePath = GetBundleSplitSettings(CardIconBundleBasePath);
            // Reads only the card_icon settings. Yokai and student icons are both looked up under
            // that one base name, so this single list serves both kinds.
            return bundleBasePath.Infos.Distinct(info => info.BundleName).ToArray();
        }

        /// <summary>強さカード(サムネイル)カードのバンドルパスを取得する。</summary>
        /// <param name="card">強さカード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardThumbPath(YokaiCardVO card) {
            // Thumbnail keys mirror the icon ones, e.g. "m_00123", but are looked up under the
            // card_thumb settings.
            return GetCardThumbPath(YokaiIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>根性カード(サムネイル)カードのバンドルパスを取得する。</summary>
        /// <param name="card">根性カード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardThumbPath(StudentCardVO card) {
            // Student thumbnails use keys like "s_00123" under the same card_thumb settings.
            return GetCardThumbPath(StudentIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>強さカード(サムネイル)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetYokaiCardThumbPath(int id) {
            // Raw-id form; id 7 gives the key "m_00007".
            return GetCardThumbPath(YokaiIdentifier, id.ToString(IdFormat));
        }

        /// <summary>根性カード(サムネイル)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStudentCardThumbPath(int id) {
            // Raw-id form for students; id 7 gives the key "s_00007".
            return GetCardThumbPath(StudentIdentifier, id.ToString(IdFormat));
        }

        /// <summary>強さ＆根性カード(サムネイル)のバンドルパスを取得する。</summary>
        /// <returns>対象カードのバンドルパス</returns>
        public static string[] GetThumbnailBundlePaths() {
            // Like GetIconBundlePaths, but for the card_thumb base name.
            var bundleBasePath = GetBundleSplitSettings(CardThumbBundleBasePath);
            return bundleBasePath.Infos.Distinct(info => info.BundleName).ToArray();
        }

        /// <summary>強さカード(小)カードのバンドルパスを取得する。</summary>
        /// <param name="card">強さカード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardSmallPath(YokaiCardVO card) {
            // Small cards are split per kind and size: id 123 looks up asset "00123" under base
            // "card_m_s", not under a shared card base.
            return GetCardSmallPath(YokaiIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>根性カード(小)カードのバンドルパスを取得する。</summary>
        /// <param name="card">根性カード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardSmallPath(StudentCardVO card) {
            // Student small cards look up under "card_s_s", so the same padded id can map to
            // different split names for each kind.
            return GetCardSmallPath(StudentIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>強さカード(小)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetYokaiCardSmallPath(int id) {
            // Raw-id form; the id is padded before use as the lookup key.
            return GetCardSmallPath(YokaiIdentifier, id.ToString(IdFormat));
        }

        /// <summary>根性カード(小)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStudentCardSmallPath(int id) {
            // Raw-id form for students under "card_s_s".
            return GetCardSmallPath(StudentIdentifier, id.ToString(IdFormat));
        }

        /// <summary>強さカード(中)カードのバンドルパスを取得する。</summary>
        /// <param name="card">強さカード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardMediumPath(YokaiCardVO card) {
            // Medium cards need no split lookup: id 123 gives bundle "card_m_m00123" with the
            // asset name "card".
            return GetCardMediumPath(YokaiIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>根性カード(中)カードのバンドルパスを取得する。</summary>
        /// <param name="card">根性カード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardMediumPath(StudentCardVO card) {
            // A student medium card with id 123 gives bundle "card_s_m00123".
            return GetCardMediumPath(StudentIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>強さカード(中)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetYokaiCardMediumPath(int id) {
            // Raw-id form; the padded id goes straight into the bundle name.
            return GetCardMediumPath(YokaiIdentifier, id.ToString(IdFormat));
        }

        /// <summary>根性カード(中)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStudentCardMediumPath(int id) {
            return GetCardMediumPath(StudentIdentifier, id.ToString(IdFormat));
        }

        /// <summary>強さカード(大)カードのバンドルパスを取得する。</summary>
        /// <param name="card">強さカード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardLargePath(YokaiCardVO card) {
            // Large cards follow the medium scheme with size "l": id 123 gives "card_m_l00123".
            return GetCardLargePath(YokaiIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>根性カード(大)カードのバンドルパスを取得する。</summary>
        /// <param name="card">根性カード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardLargePath(StudentCardVO card) {
            // A student large card with id 123 gives "card_s_l00123".
            return GetCardLargePath(StudentIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>強さカード(大)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetYokaiCardLargePath(int id) {
            return GetCardLargePath(YokaiIdentifier, id.ToString(IdFormat));
        }

        /// <summary>根性カード(大)カードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStudentCardLargePath(int id) {
            return GetCardLargePath(StudentIdentifier, id.ToString(IdFormat));
        }

        /// <summary>背景なしカードのバンドルパスを取得する。</summary>
        /// <param name="card">強さカード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardNoBgPath(YokaiCardVO card) {
            // No-background cards skip the size letter: id 123 gives bundle "card_no_bg_m00123"
            // with the asset name "card".
            return GetCardNoBgPath(YokaiIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>背景なしカードのバンドルパスを取得する。</summary>
        /// <param name="card">根性カード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetCardNoBgPath(StudentCardVO card) {
            // Student form, e.g. "card_no_bg_s00123".
            return GetCardNoBgPath(StudentIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>背景なしカードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetYokaiCardNoBgPath(int id) {
            return GetCardNoBgPath(YokaiIdentifier, id.ToString(IdFormat));
        }

        /// <summary>背景なしカードのバンドルパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStudentCardNoBgPath(int id) {
            return GetCardNoBgPath(StudentIdentifier, id.ToString(IdFormat));
        }

        /// <summary>強さカード(帯付き)カードのリソースパスを取得する。</summary>
        /// <param name="card">強さカード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStripCardPath(YokaiCardVO card) {
            // Strip cards use keys like "m_00123", looked up under the card_strip settings.
            return GetStripCardPath(YokaiIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>根性カード(帯付き)カードのリソースパスを取得する。</summary>
        /// <param name="card">根性カード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStripCardPath(StudentCardVO card) {
            // Student strip keys look like "s_00123".
            return GetStripCardPath(StudentIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>強さカード(帯付き)カードのリソースパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetYokaiStripCardPath(int id) {
            return GetStripCardPath(YokaiIdentifier, id.ToString(IdFormat));
        }

        /// <summary>根性カード(帯付き)カードのリソースパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStudentStripCardPath(int id) {
            return GetStripCardPath(StudentIdentifier, id.ToString(IdFormat));
        }

        /// <summary>額縁なしカードのリソースパスを取得する。</summary>
        /// <param name="card">強さカード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetNoFrameCardPath(YokaiCardVO card) {
            // No-frame cards use keys like "m_00123" under the card_no_frame settings.
            return GetNoFrameCardPath(YokaiIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>額縁なしカードのリソースパスを取得する。</summary>
        /// <param name="card">根性カード</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetNoFrameCardPath(StudentCardVO card) {
            // Student no-frame keys look like "s_00123".
            return GetNoFrameCardPath(StudentIdentifier, card.CardMId.ToString(IdFormat));
        }

        /// <summary>額縁なしカードのリソースパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetYokaiNoFrameCardPath(int id) {
            return GetNoFrameCardPath(YokaiIdentifier, id.ToString(IdFormat));
        }

        /// <summary>額縁なしカードのリソースパスを取得する。</summary>
        /// <param name="id">対象カードのマスターID</param>
        /// <returns>対象カードのバンドルパス</returns>
        public static string GetStudentNoFrameCardPath(int id) {
            return GetNoFrameCardPath(StudentIdentifier, id.ToString(IdFormat));
        }

        /// <summary>キャラクターパーツのバンドルパスを取得する。</summary>
        /// <param name="chara">キャラクター</param>
        /// <returns>対象キャラクターのバンドルパス</returns>
        public static string GetCharacterPartPath(CharacterVO chara) {
            // Parts share the character icon scheme but are looked up under chara_part.
            return GetCharacterPartPath(chara.Id.ToString(IdFormat));
        }

        /// <summary>キャラクターパーツのバンドルパスを取得する。</summary>
        /// <param name="id">キャラクターID</param>
        /// <returns>対象キャラクターのバンドルパス</returns>
        public static string GetCharacterPartPath(int id) {
            // Raw-id form; id 42 becomes the key "00042".
            return GetCharacterPartPath(id.ToString(IdFormat));
        }

        /// <summary>キャラクターミニのバンドルパスを取得する。</summary>
        /// <param name="chara">キャラクター</param>
        /// <param name="expressionType">表情タイプ</param>
        /// <returns>対象キャラクターのバンドルパス</returns>
        public static string GetMiniCharacterPath(CharacterVO chara, CharacterExpressionType expressionType) {
            // The expression letter is resolved before the path is built, so an expression with no
            // letter throws NotImplementedException here.
            return GetMiniCharacterPath(chara.Id.ToString(IdFormat), GetExpressionIdentifer(expressionType));
        }

        /// <summary>キャラクターミニのバンドルパスを取得する。</summary>
        /// <param name="id">キャラクターID</param>
        /// <param name="expressionType">表情タイプ</param>
        /// <returns>対象キャラクターのバンドルパス</returns>
        public static string GetMiniCharacterPath(int id, CharacterExpressionType expressionType) {
            // Raw-id form; id 42 with Angry gives bundle "chara_mini_00042" and asset "a".
            return GetMiniCharacterPath(id.ToString(IdFormat), GetExpressionIdentifer(expressionType));
        }

        /// <summary>進化バッジ(小)のバンドルパスを取得する。</summary>
        /// <param name="rare">レア度</param>
        /// <param name="isStudent">学生かどうか</param>
        /// <returns>対象バッジのバンドルパス</returns>
        public static string GetSmallEvolutionIconPath(int rare, bool isStudent) {
            // Size "s" comes first in the badge name: a rarity-5 student gives "evl_badge_s_s05".
            return GetEvolutionIconPath(SmallSizeIdentifier, rare, isStudent);
        }

        /// <summary>進化バッジ(中)のバンドルパスを取得する。</summary>
        /// <param name="rare">レア度</param>
        /// <param name="isStudent">学生かどうか</param>
        /// <returns>対象バッジのバンドルパス</returns>
        public static string GetMediumEvolutionIconPath(int rare, bool isStudent) {
            // A rarity-3 yokai medium badge resolves to "evl_badge_m_m04".
            return GetEvolutionIconPath(MediumSizeIdentifier, rare, isStudent);
        }

        /// <summary>進化バッジ(大)のバンドルパスを取得する。</summary>
        /// <param name="rare">レア度</param>
        /// <param name="isStudent">学生かどうか</param>
        /// <returns>対象バッジのバンドルパス</returns>
        public static string GetLargeEvolutionIconPath(int rare, bool isStudent) {
            // Large size letter "l": a rarity-5 yokai gives "evl_badge_l_m05".
            return GetEvolutionIconPath(LargeSizeIdentifier, rare, isStudent);
        }

        public static void Reset() {
            // Dropping the whole dictionary makes the next split lookup reload the splitinfo
            // bundle and fetch each settings asset again.
            CachedSplitInfo = null;
        }

        /// <summary>
        /// オーラのアセットパスを取得する。
        /// </summary>
        public static string GetAuraAssetPath(int characterId, CharacterPoseType poseType) {
            // Only the Default* and Special1* pose families have aura formats; any other pose
            // throws. characterId is formatted without IdFormat, so 42 gives "story_aura|42".
            switch (poseType) {
                case CharacterPoseType.DefaultDefault:
                case CharacterPoseType.DefaultLaugh:
                case CharacterPoseType.DefaultAngry:
                case CharacterPoseType.DefaultSad:
                case CharacterPoseType.DefaultJoy:
                case CharacterPoseType.DefaultSurprise:
                case CharacterPoseType.DefaultDumbfounded:
                case CharacterPoseType.DefaultExpressionless:
                case CharacterPoseType.DefaultFaint:
                case CharacterPoseType.DefaultSuffer:
                case CharacterPoseType.DefaultSpecial1:
                case CharacterPoseType.DefaultSpecial2:
                case CharacterPoseType.DefaultSpecial3:
                case CharacterPoseType.DefaultSpecial4:
                case CharacterPoseType.DefaultSpecial5:
                case CharacterPoseType.DefaultSpecial6:
                case CharacterPoseType.DefaultSpecial7:
                case CharacterPoseType.DefaultSpecial8:
                case CharacterPoseType.DefaultSpecial9:
                case CharacterPoseType.DefaultSpecial10:
                    return string.Format(DefaultAuraAssetPathFormat, characterId);

                case CharacterPoseType.Special1Default:
                case CharacterPoseType.Special1Laugh:
                case CharacterPoseType.Special1Angry:
                case CharacterPoseType.Special1Sad:
                case CharacterPoseType.Special1Joy:
                case CharacterPoseType.Special1Surprise:
                case CharacterPoseType.Special1Dumbfounded:
                case CharacterPoseType.Special1Expressionless:
                case CharacterPoseType.Special1Faint:
                case CharacterPoseType.Special1Suffer:
                case CharacterPoseType.Special1Special1:
                case CharacterPoseType.Special1Special2:
                case CharacterPoseType.Special1Special3:
                case CharacterPoseType.Special1Special4:
                case CharacterPoseType.Special1Special5:
                case CharacterPoseType.Special1Special6:
                case CharacterPoseType.Special1Special7:
                case CharacterPoseType.Special1Special8:
                case CharacterPoseType.Special1Special9:
                case CharacterPoseType.Special1Special10:
                    // Every Special1 pose shares one aura per character whatever the expression,
                    // e.g. "story_aura_special1|42".
                    return string.Format(Special1AuraAssetPathFormat, characterId);

                default:
                    throw new NotImplementedException("aura asset path not implements.");
            }
        }

		/// <summary>スタンプのバンドルパスを取得する。</summary>
		/// <param name="stampType">スタンプタイプ</param>
		/// <param name="stampId">スタンプID</param>
		/// <returns>対象スタンプのバンドルパス</returns>
		public static string GetStampAssetPath(StampType stampType, int stampId) {
			// The type letter and padded id form the asset name: an event stamp 7 looks up
			// "e_00007" under the stamps settings.
			return GetStampAssetPath(GetStampTypeIdentifer(stampType), stampId.ToString(IdFormat));
		}

		#endregion

        #region Private Method Bundle

        /// <summary>
        /// バンドル分割情報を取得する
        /// </summary>
        /// <param name="bundleBasePath">バンドルの元となる名前</param>
        /// <returns></returns>
        private static ABC.ScriptableAssetSplitSettings GetBundleSplitSettings(string bundleBasePath) {
            // The splitinfo bundle is loaded only when the dictionary is created, so after Reset
            // the next call loads it again before reading any settings.
            if (CachedSplitInfo == null) {
                ResourceManager.LoadSync(SplitBundlePath, ResourceCacheKey.Common);
                CachedSplitInfo = new Dictionary<string, ABC.ScriptableAssetSplitSettings>();
            }

            if (!CachedSplitInfo.ContainsKey(bundleBasePath)) {
                // Reads the settings asset named after the base name from inside the splitinfo
                // bundle, once per base name.
                var info = ResourceManager.GetSync<ABC.ScriptableAssetSplitSettings>(
                    ViewConst.GetAssetBundlePath(SplitBundlePath, bundleBasePath),
                    ResourceCacheKey.Common);
                // Whatever GetSync returns is stored, so later calls for this base name do not
                // reach ResourceManager.
                CachedSplitInfo.Add(bundleBasePath, info);
            }
            return CachedSplitInfo[bundleBasePath];
        }

        /// <summary>
        /// バンドルの分割名を取得する
        /// </summary>
        /// <param name="bundleBasePath">バンドルの元となる名前</param>
        /// <param name="assetName">アセット名</param>
        /// <returns></returns>
        private static string GetBundleSplitName(string bundleBasePath, string assetName) {
            // Same load-and-cache steps as GetBundleSplitSettings, filling the one shared
            // dictionary, so either method can run first.
            if (CachedSplitInfo == null) {
                ResourceManager.LoadSync(SplitBundlePath, ResourceCacheKey.Common);
                CachedSplitInfo = new Dictionary<string, ABC.ScriptableAssetSplitSettings>();
            }

            if (!CachedSplitInfo.ContainsKey(bundleBasePath)) {
                var info = ResourceManager.GetSync<ABC.ScriptableAssetSplitSettings>(
                    ViewConst.GetAssetBundlePath(SplitBundlePath, bundleBasePath),
                    ResourceCacheKey.Common);
                CachedSplitInfo.Add(bundleBasePath, info);
            }

            // Matching is by exact string: "m_00123" and "m_123" are different keys. The first
            // matching entry wins.
            var foundInfo = CachedSplitInfo[bundleBasePath].Infos.FirstOrDefault(info => info.AssetName == assetName);
            // A missing asset yields an empty split name, so callers build the bare base bundle
            // name, e.g. "card_icon".
            return foundInfo == null ? string.Empty : foundInfo.SplitName;
        }

        /// <summary>カードアイコンのバンドルパスを取得する。</summary>
        /// <param name="identifier">種族・学生を判定する識別子</param>
        /// <param name="cardId">カードマスターID</param>
        /// <returns>カードアイコンのバンドルパス</returns>
        private static string GetCardIconPath(string identifier, string cardId) {
            // The asset name is built first because it is also the split lookup key: "m" and
            // "00123" give "m_00123".
            var assetPath = GetCardIconAssetPath(identifier, cardId);
            var bundleName = GetBundleSplitName(CardIconBundleBasePath, assetPath);
            // The split name is appended to "card_icon" to name the bundle, and the asset name is
            // passed on unchanged.
            return ViewConst.GetAssetBundlePath(string.Format(CardIconBundlePathFormat, bundleName), assetPath);
        }

		/// <summary>カードアイコンのアセットパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>カードアイコンのアセットパス</returns>
		private static string GetCardIconAssetPath(string identifier, string cardId) {
			return string.Format(CardIconAssetPathFormat, identifier, cardId);
		}

		/// <summary>カードサムネイルのバンドルパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>カードサムネイルのバンドルパス</returns>
		private static string GetCardThumbPath(string identifier, string cardId) {
			// Same three steps as GetCardIconPath, using the card_thumb names.
			var assetPath = GetCardThumbAssetPath(identifier, cardId);
			var bundleName = GetBundleSplitName(CardThumbBundleBasePath, assetPath);
			return ViewConst.GetAssetBundlePath(string.Format(CardThumbBundlePathFormat, bundleName), assetPath);
		}

		/// <summary>カードサムネイルのアセットパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>カードサムネイルのアセットパス</returns>
		private static string GetCardThumbAssetPath(string identifier, string cardId) {
			return string.Format(CardThumbAssetPathFormat, identifier, cardId);
		}

		/// <summary>カード小のバンドルパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>カード小のバンドルパス</returns>
		private static string GetCardSmallPath(string identifier, string cardId) {
			var assetPath = GetCardSmallAssetPath(cardId);
			// The split base name carries kind and size, e.g. "card_m_s", and is also the prefix
			// of the final bundle name.
			var bundleName = string.Format(CardSmallBundleBasePathFormat, identifier, SmallSizeIdentifier);
			// The lookup key is the bare padded id, unlike icons and thumbnails, which prefix the
			// kind letter.
			var spriteId = GetBundleSplitName(bundleName, assetPath);
			// The bundle name is the base plus the split name found for "00123"; the asset name
			// stays "00123".
			return ViewConst.GetAssetBundlePath(string.Format(CardSmallBundlePathFormat, identifier, SmallSizeIdentifier, spriteId), assetPath);
		}

        /// <summary>カード小のアセットパスを取得する。</summary>
        /// <param name="cardId">カードマスターID</param>
        /// <returns>カード小のアセットパス</returns>
        private static string GetCardSmallAssetPath(string cardId) {
            return string.Format(CardSmallAssetPathFormat, cardId);
        }

		/// <summary>カード中のバンドルパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>カード中のバンドルパス</returns>
		private static string GetCardMediumPath(string identifier, string cardId) {
			// No split lookup: the padded id is part of the bundle name, and the asset name
			// requested is always "card".
			return ViewConst.GetAssetBundlePath(string.Format(CardMediumBundlePathFormat, identifier, MediumSizeIdentifier, cardId), CardMediumAssetPathFormat);
		}

		/// <summary>カード大のバンドルパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>カード大のバンドルパス</returns>
		private static string GetCardLargePath(string identifier, string cardId) {
			// Same as medium with "l", so one card has separate medium and large bundle names.
			return ViewConst.GetAssetBundlePath(string.Format(CardLargeBundlePathFormat, identifier, LargeSizeIdentifier, cardId), CardLargeAssetPathFormat);
		}

		/// <summary>背景なしカードのリソースパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>背景なしカードのバンドルパス</returns>
		private static string GetCardNoBgPath(string identifier, string cardId) {
			// The kind letter and padded id are joined with no size letter and no split lookup.
			return ViewConst.GetAssetBundlePath(string.Format(CardWithoutBgBundlePath, identifier, cardId), CardWithoutBgAssetPath);
		}

		/// <summary>カード帯付きのバンドルパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>カードの帯付きのバンドルパス</returns>
		private static string GetStripCardPath(string identifier, string cardId) {
			// A key like "s_00045" is looked up under card_strip, and the split name is appended
			// to "card_strip".
			var assetPath = GetStripCardAssetPath(identifier, cardId);
			var bundleName = GetBundleSplitName(StripCardBundleBasePath, assetPath);
			return ViewConst.GetAssetBundlePath(string.Format(StripCardBundlePathFormat, bundleName), assetPath);
		}

		/// <summary>カード帯付きのアセットパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>カードの帯付きのアセットパス</returns>
		private static string GetStripCardAssetPath(string identifier, string cardId) {
			return string.Format(StripCardAssetPathFormat, identifier, cardId);
		}

		/// <summary>額縁なしカードのバンドルパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>額縁なしカードのバンドルパス</returns>
		private static string GetNoFrameCardPath(string identifier, string cardId) {
			// A key like "m_00123" is looked up under card_no_frame, and the split name is
			// appended to "card_no_frame".
			var assetPath = GetNoFrameCardAssetPath(identifier, cardId);
			var bundleName = GetBundleSplitName(NoFrameCardBundleBasePath, assetPath);
			return ViewConst.GetAssetBundlePath(string.Format(NoFrameCardBundlePathFormat, bundleName), assetPath);
		}

		/// <summary>額縁なしカードのアセットパスを取得する。</summary>
		/// <param name="identifier">種族・学生を判定する識別子</param>
		/// <param name="cardId">カードマスターID</param>
		/// <returns>額縁なしカードのアセットパス</returns>
		private static string GetNoFrameCardAssetPath(string identifier, string cardId) {
			return string.Format(NoFrameCardAssetPathFormat, identifier, cardId);
		}

		/// <summary>キャラクターアイコンのバンドルパスを取得する。</summary>
		/// <param name="charaId">キャラクターID</param>
		/// <returns>キャラクターアイコンのバンドルパス</returns>
		private static string GetCharacterIconPath(string charaId) {
			// "00042" is both the asset name and the split lookup key under chara_icon.
			var assetPath = GetCharacterIconAssetPath(charaId);
			var spriteId = GetBundleSplitName(CharacterIconBundleBasePath, assetPath);
			return ViewConst.GetAssetBundlePath(string.Format(CharacterIconBundlePathFormat, spriteId), assetPath);
		}

        /// <summary>キャラクターアイコンのアセットパスを取得する。</summary>
        /// <param name="charaId">キャラクターID</param>
        /// <returns>キャラクターアイコンのアセットパス</returns>
        private static string GetCharacterIconAssetPath(string charaId) {
            return string.Format(CharacterIconAssetPathFormat, charaId);
        }

		/// <summary>キャラクターパーツのバンドルパスを取得する。</summary>
		/// <param name="charaId">キャラクターID</param>
		/// <returns>キャラクターパーツのバンドルパス</returns>
		private static string GetCharacterPartPath(string charaId) {
			// Same as the icon builder, but under chara_part, so a character's icon and parts can
			// sit in differently split bundles.
			var assetPath = GetCharacterPartAssetPath(charaId);
			var spriteId = GetBundleSplitName(CharacterPartBundleBasePath, assetPath);
			return ViewConst.GetAssetBundlePath(string.Format(CharacterPartBundlePathFormat, spriteId), assetPath);
		}

        /// <summary>キャラクターパーツのアセットパスを取得する。</summary>
        /// <param name="charaId">キャラクターID</param>
        /// <returns>キャラクターパーツのアセットパス</returns>
        private static string GetCharacterPartAssetPath(string charaId) {
            return string.Format(CharacterPartAssetPathFormat, charaId);
        }

        /// <summary>キャラクターミニのバンドルパスを取得する。</summary>
        /// <param name="charaId">キャラクターID</param>
        /// <param name="expression">表情</param>
        /// <returns>キャラクターミニのバンドルパス</returns>
        private static string GetMiniCharacterPath(string charaId, string expression) {
            // One bundle per character, "chara_mini_00042", holding one asset per expression
            // letter, e.g. "d_a" for Damage.
            return ViewConst.GetAssetBundlePath(string.Format(MiniCharacterBundlePathFormat, charaId), string.Format(MiniCharacterAssetPathFormat, expression));
        }

        /// <summary>表情の識別子を取得する。</summary>
        /// <param name="expressionType">表情のタイプ</param>
        /// <returns>表情の識別子</returns>
        private static string GetExpressionIdentifer(CharacterExpressionType expressionType) {
            // Maps six expression values to letters; any other value throws
            // NotImplementedException with the value in the message.
            switch (expressionType) {
                case CharacterExpressionType.Normal: return NormalExpressionIdentifer;
                case CharacterExpressionType.Angry: return AngryExpressionIdentifer;
                case CharacterExpressionType.Damage: return DamageExpressionIdentifer;
                case CharacterExpressionType.Happy: return HappyExpressionIdentifer;
                case CharacterExpressionType.NormalAura: return NormalAuraExpressionIdentifer;
                case CharacterExpressionType.AngryAura: return AngryAuraExpressionIdentifer;
                default: throw new NotImplementedException(string.Format("expression type {0} is not implements.", expressionType));
            }
        }

        /// <summary>進化バッジのバンドルパスを取得する。</summary>
        /// <param name="sizeIdentifier">サイズの識別子</param>
        /// <param name="rare">レア度</param>
        /// <param name="isStudent">学生かどうか</param>
        /// <returns>進化バッジのバンドルパス</returns>
        private static string GetEvolutionIconPath(string sizeIdentifier, int rare, bool isStudent) {
            // isStudent picks "s" over "m", the same letters used for card kinds.
            var identifier = isStudent ? StudentIdentifier : YokaiIdentifier;
            // Rarity 4 and anything lower gives "04"; 5 and above gives "05".
            var rareIdentifier = rare < 5 ? LowRareIdentifier : HighRareIdentifier;
            // Every badge shares the "ui_common" bundle; only the asset name varies.
            return ViewConst.GetAssetBundlePath("ui_common", string.Format(EvolutionIconFormat, sizeIdentifier, identifier, rareIdentifier));
        }

		/// <summary>スタンプのバンドルパスを取得する。</summary>
		/// <param name="stampType">スタンプの種類</param>
		/// <param name="stampId">スタンプID</param>
		/// <returns>スタンプのバンドルパス</returns>
		private static string GetStampAssetPath(string stampType, string stampId) {
			// The stamp type letter and padded id, e.g. "n_00007", double as the split lookup key.
			var assetPath = string.Format(StampAssetPathFormat, stampType, stampId);
			var bundleName = GetBundleSplitName(StampBundleBasePath, assetPath);
			// The bundle is "stamps" plus the split name, which is empty when the stamp is absent
			// from the settings.
			return ViewConst.GetAssetBundlePath(string.Format(StampBundlePathFormat, bundleName), assetPath);
		}

		/// <summary>スタンプの種類の識別子を取得する。</summary>
		/// <param name="stampType">スタンプの種類</param>
		/// <returns>スタンプの識別子</returns>
		private static string GetStampTypeIdentifer(StampType stampType) {
			// Only Normal and Event have letters; any other stamp type throws.
			switch (stampType) {
				case StampType.Normal: return NormalIdentifier;
				case StampType.Event: return EventIdentifier;
				default: throw new NotImplementedException(string.Format("stamp type {0} is not implements.", stampType));
			}
		}
		#endregion
	}
}

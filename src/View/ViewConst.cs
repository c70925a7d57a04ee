/*
 * Supplies the view layer with fixed identifiers and tuning values. Asset keys are strings of the
 * form bundle name, BundleSeparater, asset name, or a bare bundle name when no asset is named.
 * Screen and part prefabs are named by slash paths such as "Screen/..." or "Parts/...". Animation
 * timings, scales, colours and offsets sit in nested static classes grouped by feature.
 * GetAssetBundlePath builds the same bundle-and-asset form at runtime from two names. Almost every
 * member is const or static readonly; the exceptions are the StoryAnimParam fields and two vectors
 * in LoginBonusAnimation.ReceivedItem, which are plain static fields that any caller can reassign
 * for the whole process.
 */
using UnityEngine;


namespace Product.View
{
	/// <summary>
	/// ビューに関する定数を管理
	/// </summary>
	public static class ViewConst
	{
		//--------------------------------------------------------------
		// バンドル名.
		//--------------------------------------------------------------
		public const string BundleSeparater = "|";
		/// <summary>
		/// A const string built only from other consts and literals is folded at compile time, so
		/// Font is the single literal "font|FOT-SEURATPRO-B". Every composed key below goes through
		/// BundleSeparater, so changing it changes the format of every key at once, and any code
		/// that splits these keys must use the same separator.
		/// </summary>
		public const string Font = "font" + BundleSeparater + "FOT-SEURATPRO-B";


		//--------------------------------------------------------------
		// 共通
		//--------------------------------------------------------------
		public const string CommonUI = "ui_common";

		/// <summary>
		/// A bare bundle name with no separator; RankUpSe and HomeBGM both prefix their asset names
		/// with it, so renaming the bundle here moves both sounds together.
		/// </summary>
		public const string CommonSound = "common_sound";
		/// <summary>
		/// Resolves to "common_sound|se_unit_003": bundle CommonSound, asset "se_unit_003".
		/// </summary>
		public const string RankUpSe = CommonSound + BundleSeparater + "se_unit_003";


		//--------------------------------------------------------------
		// メニュー
		//--------------------------------------------------------------
		public const string MenuUI = "ui_menu";

		//--------------------------------------------------------------
		// 演出
		//--------------------------------------------------------------
		public const string TapEffectPrefab = "anim_tap_effect" + BundleSeparater + "TapEffect";

		//New表示
		public const string NewBadgeAnim = "anim_new" + BundleSeparater + "newBadge";


		//--------------------------------------------------------------
		// HOME
		//--------------------------------------------------------------
		public const string HomeBGM = CommonSound + BundleSeparater + "bgm_common_title_001";
		/// <summary>
		/// Bundle "bg_opening", asset "caution_bg"; written with literals rather than a shared
		/// bundle constant.
		/// </summary>
		public const string OpeningCautionBackground = "bg_opening" + BundleSeparater + "caution_bg";

		//--------------------------------------------------------------
		// TITLE
		//--------------------------------------------------------------
		public const string TitleUI = "ui_title";
		/// <summary>
		/// "bg001" is spelled as a literal in many keys below rather than held in one constant, so
		/// renaming that bundle means editing every occurrence by hand.
		/// </summary>
		public const string TitleBackground = "bg001" + BundleSeparater + "title";

		//--------------------------------------------------------------
		// クエスト
		//--------------------------------------------------------------
		//Select
		public const string QuestSelectUI = "ui_quest_select";

		/// <summary>
		/// Resolves to "bg001|bg_blur", the same text as the deck, dormitory, unit, gacha and
		/// loading backgrounds; each is its own constant, so changing one leaves the others
		/// pointing at the old asset.
		/// </summary>
		public const string QuestSelectBackgroundPath = "bg001" + BundleSeparater + "bg_blur";
		//デッキ
		public const string QuestSelectDeckBackgroundPath = "bg001" + BundleSeparater + "bg_blur";
		//キャラ選択背景
		public const string QuestSelectSlayersBackground = "bg001" + BundleSeparater + "album_bg";

		/// <summary>
		/// A bundle name alone; DropBonusBadgeAnim adds the asset name to it.
		/// </summary>
		public const string DropBonusAnim = "anim_bonus";
		/// <summary>
		/// Resolves to "anim_bonus|bonusBadge".
		/// </summary>
		public const string DropBonusBadgeAnim = DropBonusAnim + BundleSeparater + "bonusBadge";

		/// <summary>
		/// Bare bundle name with no asset part.
		/// </summary>
		public const string ItemUI = "ui_item";

		//Main
		public const string QuestUI = "ui_quest";
		/// <summary>
		/// The normal and active frames share the QuestUI bundle and differ only in the asset
		/// suffix ("_n" against "_sel").
		/// </summary>
		public const string QuestSelectFrameNormal = QuestUI + BundleSeparater + "s_cd_frame_n";
		public const string QuestSelectFrameActive = QuestUI + BundleSeparater + "s_cd_frame_sel";
		public const string QuestSkillBgTop = QuestUI + BundleSeparater + "skills_bg02";
		public const string QuestSkillBgBottom = QuestUI + BundleSeparater + "skills_bg01";
		public const string QuestSkillIconBgTop = QuestUI + BundleSeparater + "skills_btn_top";
		public const string QuestSkillIconBgBottom = QuestUI + BundleSeparater + "skills_btn_bot";
		public const string QuestCardEmpty = QuestUI + BundleSeparater + "s_cd_empty_n";
		/// <summary>
		/// The two HP bar sprites come from one bundle; the danger variant's asset name is the
		/// normal one plus "_r", giving "ui_quest|hp_gage_bar" and "ui_quest|hp_gage_bar_r".
		/// </summary>
		public const string QuestNormalBar = QuestUI + BundleSeparater + "hp_gage_bar";
		public const string QuestDangerBar = QuestUI + BundleSeparater + "hp_gage_bar_r";

		/// <summary>
		/// Bundle-only prefix shared by the attack and section effect keys that follow.
		/// </summary>
		public const string QuestAnim = "anim_quest";
		public const string QuestDefaultAttackEffect = QuestAnim + BundleSeparater + "Attack";
		public const string QuestSectionEffect = QuestAnim + BundleSeparater + "Section";

		/// <summary>
		/// Bare bundle name; the cut-in mask key below is built from it.
		/// </summary>
		public const string MatQuest = "mat_quest";

        /// <summary>
        /// Resolves to "mat_quest|CharaSelectCutInMask".
        /// </summary>
        public const string QuestCharaSelectCutInMask = MatQuest + BundleSeparater + "CharaSelectCutInMask";

        /// <summary>
        /// Bundle name only, with no asset part.
        /// </summary>
        public const string QuestSound = "quest_sound";

		//--------------------------------------------------------------
		// 宿舍
		//--------------------------------------------------------------
		public const string DormitoryUI = "ui_dormitory";
		/// <summary>
		/// Holds no separator, so it names a bundle only and has no asset part.
		/// </summary>
		public const string DormitoryRoomBackground = "ui_dormitory_room";
		public const string DormitoryTopBackground = "bg001" + BundleSeparater + "bg_blur";
		public const string StudentRoomListBackground = "bg_dormitory" + BundleSeparater + "st_list_bg";
		public const string YokaiRoomBackground = "bg_dormitory" + BundleSeparater + "yokai_room_bg";
		public const string YokaiRoomListBackground = "bg_dormitory" + BundleSeparater + "yokai_room_list_bg";

		/// <summary>
		/// The bundle "dormitory_sound" is written inline here rather than held in its own constant
		/// like CommonSound or GachaSound.
		/// </summary>
		public const string DormitoryBgm = "dormitory_sound" + BundleSeparater + "bgm_dormitory_001";

		/// <summary>
		/// Bundle-only prefix for the four dormitory effect keys that follow.
		/// </summary>
		public const string DormitoryEffect = "anim_dormitory";
		public const string DormitoryGiftEffect = DormitoryEffect + BundleSeparater + "GaugeEffect";
		public const string DormitoryPatTapEffect = DormitoryEffect + BundleSeparater + "PatTapEffect";
		public const string DormitoryPatTapMaxEffect = DormitoryEffect + BundleSeparater + "PatTapMaxEffect";
		/// <summary>
		/// Resolves to "anim_dormitory|PatGaugeMaxEffect".
		/// </summary>
		public const string DormitoryPatGaugeMaxEffect = DormitoryEffect + BundleSeparater + "PatGaugeMaxEffect";

		//--------------------------------------------------------------
		// ストーリー
		//--------------------------------------------------------------
		public const string StoryListUI = "ui_story_list";

		/// <summary>
		/// StoryUI and StorySe are bundle names alone, with no asset part.
		/// </summary>
		public const string StoryUI = "ui_story";
		public const string StorySe = "story_se";

		/// <summary>
		/// MatStory is a bare bundle name; the two material keys after it spell "mat_story" as a
		/// literal instead of using it, so they only stay in step while both spellings match.
		/// </summary>
		public const string MatStory = "mat_story";
		/// <summary>
		/// Resolves to "mat_story|UI_Addtive"; the asset name is kept exactly as written, because
		/// the key has to match the stored name character for character.
		/// </summary>
		public const string MatStoryAdditional = "mat_story" + BundleSeparater + "UI_Addtive";
		public const string MatStoryOverlay = "mat_story" + BundleSeparater + "UI_StoryAura";

		/// <summary>
		/// Bundle-only prefix for the title and clear effect keys.
		/// </summary>
		public const string StoryAnim = "anim_story";
		public const string StoryTitleEffect = StoryAnim + BundleSeparater + "Title";
		public const string StoryClearEffect = StoryAnim + BundleSeparater + "Clear";

		/// <summary>
		/// Resolves to "anim_loading|LoadingAnimation".
		/// </summary>
		public const string LoadingAnimationPrefab = "anim_loading" + BundleSeparater + "LoadingAnimation";

		//--------------------------------------------------------------
		// アルバム.
		//--------------------------------------------------------------
		public const string AlbumBackground = "bg001" + BundleSeparater + "album_bg";


		//--------------------------------------------------------------
		// キャラ強化.
		//--------------------------------------------------------------
		public const string UnitUI = "ui_unit";
		/// <summary>
		/// The unit top screen uses "bg001|unit_bg", while the other unit screens share
		/// "bg001|bg_blur".
		/// </summary>
		public const string UnitTopBackground = "bg001" + BundleSeparater + "unit_bg";
		public const string UnitBackground = "bg001" + BundleSeparater + "bg_blur";

		/// <summary>
		/// Bundle name only.
		/// </summary>
		public const string UnitSound = "unit_sound";

		/// <summary>
		/// Used both as a bare bundle name and as the prefix for the two success effect keys after
		/// it.
		/// </summary>
		public const string UnitStrengthenEffect = "anim_strengthen";
		public const string UnitStrengthenGreatSuccessEffect = UnitStrengthenEffect + BundleSeparater + "GreatSuccessEffect";
		public const string UnitStrengthenUltimateSuccessEffect = UnitStrengthenEffect + BundleSeparater + "UltimateSuccessEffect";

		/// <summary>
		/// Uses the literal "anim_strengthen", which equals UnitStrengthenEffect, so all of these
		/// keys point into one bundle.
		/// </summary>
		public const string UnitEvolutionEffect = "anim_strengthen" + BundleSeparater + "EvolutionEffect";
		/// <summary>
		/// A composite format string whose "{0}" is filled in by string.Format; for example,
		/// string.Format(UnitEvolutionEffectStudentBadgeFormat, 3) gives
		/// "anim_strengthen|kakusei_s3". Passed straight to a loader without formatting, it would
		/// look for an asset literally named "kakusei_s{0}".
		/// </summary>
		public const string UnitEvolutionEffectStudentBadgeFormat = "anim_strengthen" + BundleSeparater + "kakusei_s{0}";
		/// <summary>
		/// Same pattern as the student format, with "m" in place of "s"; formatting with 2 gives
		/// "anim_strengthen|kakusei_m2".
		/// </summary>
		public const string UnitEvolutionEffectYokaiBadgeFormat = "anim_strengthen" + BundleSeparater + "kakusei_m{0}";

		//--------------------------------------------------------------
		// デッキ編成.
		//--------------------------------------------------------------
		public const string DeckEditTopBackground = "bg001" + BundleSeparater + "bg_blur";
		/// <summary>
		/// The top and list screens share the same key, "bg001|bg_blur".
		/// </summary>
		public const string DeckEditListBackground = "bg001" + BundleSeparater + "bg_blur";


		//--------------------------------------------------------------
		// ショップ.
		//--------------------------------------------------------------
		public const string ShopBackground = "bg001" + BundleSeparater + "album_bg";
		/// <summary>
		/// Bare bundle name for shop UI assets.
		/// </summary>
		public const string ShopUI = "ui_shop";


		//--------------------------------------------------------------
		// ガチャ.
		//--------------------------------------------------------------
		public const string GachaUI = "ui_gacha";
		/// <summary>
		/// The gacha top and the emission list use different bg001 assets: "bg_blur" and
		/// "album_bg".
		/// </summary>
		public const string GachaBackground = "bg001" + BundleSeparater + "bg_blur";
		public const string GachaEmissionListBackground = "bg001" + BundleSeparater + "album_bg";

		/// <summary>
		/// The gacha animation backgrounds come from their own "bg_gacha" bundle; the plain and the
		/// effect variant differ only in the asset name ("bg" against "bg_light").
		/// </summary>
		public const string GachaAnimationBackground = "bg_gacha" + BundleSeparater + "bg";
		public const string GachaAnimationBackgroundForEffect = "bg_gacha" + BundleSeparater + "bg_light";
		/// <summary>
		/// Resolves to "bg001|album_bg", the same key as the emission list, shop and album
		/// backgrounds.
		/// </summary>
		public const string GachaResultBackground = "bg001" + BundleSeparater + "album_bg";

		/// <summary>
		/// Bundle-only prefix for the gacha BGM and result jingle keys.
		/// </summary>
		public const string GachaSound = "gacha_sound";
		public const string GachaAnimBGM = GachaSound + BundleSeparater + "bgm_gacha_001";
		/// <summary>
		/// Resolves to "gacha_sound|jingle_gacha_001".
		/// </summary>
		public const string GachaResultJingle = GachaSound + BundleSeparater + "jingle_gacha_001";

		/// <summary>
		/// Bare bundle name; the root, page and both spine keys below are assets inside it.
		/// </summary>
		public const string GachaAnimUI = "anim_gacha";
		public const string GachaAnimRoot = GachaAnimUI + BundleSeparater + "Gacha";
		public const string GachaAnimPage = GachaAnimUI + BundleSeparater + "Page";
		public const string GachaAnimUINormalSpine = GachaAnimUI + BundleSeparater + "book_normal_spine";
		/// <summary>
		/// The normal and premium spine keys differ only in the middle word of the asset name.
		/// </summary>
		public const string GachaAnimUIPremiumSpine = GachaAnimUI + BundleSeparater + "book_premium_spine";

		//--------------------------------------------------------------
		// メニュー.
		//--------------------------------------------------------------
		public const string MenuMoneyHistoryBackground = "bg001" + BundleSeparater + "album_bg";
		/// <summary>
		/// Resolves to "bg001|bg_blur".
		/// </summary>
		public const string MenuUserProfileBackground = "bg001" + BundleSeparater + "bg_blur";
		/// <summary>
		/// "ui_menu" is written as a literal; it equals MenuUI, so the empty card image comes from
		/// the menu UI bundle.
		/// </summary>
		public const string MenuUserProfileEmptyCardImage = "ui_menu" + BundleSeparater + "empty_card";

		//--------------------------------------------------------------
		// デバイス連携.
		//--------------------------------------------------------------
		public const string DeviceLinkBackground = "bg001" + BundleSeparater + "album_bg";

		//--------------------------------------------------------------
		// ギルド.
		//--------------------------------------------------------------
		public const string GuildTopBackground = "bg001" + BundleSeparater + "bg_blur";

		//--------------------------------------------------------------
		// サポート.
		//--------------------------------------------------------------
		public const string SupportBackground = "bg001" + BundleSeparater + "album_bg";

		//--------------------------------------------------------------
		// マテリアル
		//--------------------------------------------------------------
		public const string UIRaduisMask = "Material/UI_RadiusMask";

		//--------------------------------------------------------------
		// 共通
		//--------------------------------------------------------------
		public const string ScreenManagerRoot = "Common/Root";
		/// <summary>
		/// The "Common/..." entries are slash-separated paths with no BundleSeparater, so they are
		/// not in bundle-and-asset form and must not be given to code that splits keys on the
		/// separator.
		/// </summary>
		public const string HeaderParts = "Common/HeaderParts";
		/// <summary>
		/// Header and footer share the "Common/" prefix and differ only in the last segment.
		/// </summary>
		public const string FooterParts = "Common/FooterParts";
		/// <summary>
		/// A different value from every "bg001|..." background key: this one is a prefab path, not
		/// a bundle asset.
		/// </summary>
		public const string BackgroundParts = "Common/BackgroundParts";
		/// <summary>
		/// The intercept and intercept-once paths differ only by "Once" in the final segment.
		/// </summary>
		public const string InterceptParts = "Common/InterceptParts";
		public const string InterceptOnceParts = "Common/InterceptOnceParts";
		/// <summary>
		/// Slash path, not a bundle key.
		/// </summary>
		public const string SimpleLoadingParts = "Common/SimpleLoadingParts";
		/// <summary>
		/// All popup paths sit one level deeper, under "Common/PopupParts/".
		/// </summary>
		public const string PopupBaseParts = "Common/PopupParts/PopupBaseParts";
		/// <summary>
		/// The animated popup base path, beside PopupBaseParts in the same folder.
		/// </summary>
		public const string WithAnimPopupParts = "Common/PopupParts/WithAnimPopupParts";
		/// <summary>
		/// Path for the popup content base.
		/// </summary>
		public const string PopupContentBaseParts = "Common/PopupParts/PopupContentBaseParts";
		/// <summary>
		/// The simple popup and simple scroll popup paths differ only in the final segment.
		/// </summary>
		public const string SimplePopupParts = "Common/PopupParts/SimplePopupParts";
		/// <summary>
		/// Scrolling variant of the simple popup path.
		/// </summary>
		public const string SimpleScrollPopupParts = "Common/PopupParts/SimpleScrollPopupParts";
		/// <summary>
		/// A separate path from SimpleLoadingParts, which is also under "Common/".
		/// </summary>
		public const string SceneLoadingParts = "Common/SceneLoadingParts";
		/// <summary>
		/// Not the same path as DormitoryCharacterPoseParts, which lives under "Parts/Dormitory/".
		/// </summary>
		public const string CharacterPoseParts = "Common/CharacterPoseParts";
		/// <summary>
		/// Slash path for the shared banner part.
		/// </summary>
		public const string SimpleBannerParts = "Common/SimpleBannerParts";
		/// <summary>
		/// A different path from StoryFlashScreenParts ("Parts/Story/FlashScreenParts"), even
		/// though the final segment is the same.
		/// </summary>
		public const string FlashScreenParts = "Common/FlashScreenParts";
		/// <summary>
		/// Slash path under "Common/".
		/// </summary>
		public const string DotParts = "Common/DotParts";

		//--------------------------------------------------------------
		//共通リソース
		//--------------------------------------------------------------
		public const string EmptyThumbnail = CommonUI + BundleSeparater + "thumb_empty";
		/// <summary>
		/// Resolves to "ui_common|card_strip_empty", in the same bundle as EmptyThumbnail.
		/// </summary>
		public const string EmptyStripImage = CommonUI + BundleSeparater + "card_strip_empty";
		//画像とか完全に共通もの
		public const string EmptyLargeCardImage = "ui_unit" + BundleSeparater + "empty_frame_ll";
		/// <summary>
		/// Here "empty_frame_ll" is the bundle name and "card" the asset, while EmptyLargeCardImage
		/// above uses "empty_frame_ll" as an asset inside "ui_unit"; the two keys name different
		/// assets.
		/// </summary>
		public const string EmptyLargeCardTexture = "empty_frame_ll" + BundleSeparater + "card";



		/// <summary>
		/// Student and Yokai thumbnail backgrounds share CommonUI and differ only in the suffix
		/// ("_s" against "_m").
		/// </summary>
		public const string StudentCardThumbnailBackground = CommonUI + BundleSeparater + "cd_icon_bg_s";
		public const string YokaiCardThumbnailBackground = CommonUI + BundleSeparater + "cd_icon_bg_m";
        
        /// <summary>
        /// These paths start with "Parts/Common/", which is separate from the "Common/" prefab
        /// paths above.
        /// </summary>
        public const string CardViewerParts = "Parts/Common/CardViewerParts";
        /// <summary>
        /// Slash path under "Parts/Common/".
        /// </summary>
        public const string CountSelectCellParts = "Parts/Common/CountSelectCellParts";
        /// <summary>
        /// Path for the card filter part.
        /// </summary>
        public const string CardFilterParts = "Parts/Common/CardFilterParts";
        /// <summary>
        /// Sits beside CardFilterParts in the same folder.
        /// </summary>
        public const string CardSortParts = "Parts/Common/CardSortParts";


        /// <summary>
        /// Joins the two names with BundleSeparater, matching the composed constants above; for
        /// example, ("bg001", "title") returns "bg001|title", the same text as TitleBackground.
        /// Neither argument is checked. C# concatenation turns a null argument into an empty
        /// string, so (null, "x") gives "|x", and a name that already holds "|" produces a key with
        /// more than one separator.
        /// </summary>
        public static string GetAssetBundlePath(string bundleName, string assetName)
		{
			return bundleName + BundleSeparater + assetName;
		}

		/// <summary>
		/// Scales x and y by 1.3 and keeps z at 1, so only the flat size changes.
		/// </summary>
		public static readonly Vector3 TitleLogoStartScale = new Vector3(1.3f, 1.3f, 1f);

		/// <summary>
		/// A width of 640 and a height of 1136, so the reference layout is taller than it is wide.
		/// </summary>
		public static readonly Vector2 ReferenceResolution = new Vector2(640f, 1136f);

		/// <summary>
		/// The three-argument Color constructor sets alpha to 1, so this is an opaque mid grey.
		/// </summary>
		public static readonly Color GrayOutColor = new Color(0.5f, 0.5f, 0.5f);
		
		/// <summary>
		/// Also opaque, and lighter than GrayOutColor (0.6 against 0.5 per channel), so the two
		/// states look different.
		/// </summary>
		public static readonly Color NotExistColor = new Color(0.6f, 0.6f, 0.6f);



		// シーン
		public const string LoadingScreen = "Screen/LoadingScreen";
		/// <summary>
		/// Resolves to "bg001|bg_blur", the same key used by several other screen backgrounds.
		/// </summary>
		public const string LoadingScreenBackgroundPath = "bg001" + BundleSeparater + "bg_blur";

		/// <summary>
		/// Screen prefab paths start with "Screen/", separate from the "Parts/" paths.
		/// </summary>
		public const string OpeningScreen = "Screen/OpeningScreen";

		/// <summary>
		/// Sits directly under "Parts/" with no feature folder.
		/// </summary>
		public const string TermsOfUseParts = "Parts/TermsOfUseParts";

		/// <summary>
		/// Screen prefab path for the title.
		/// </summary>
		public const string TitleScreen = "Screen/TitleScreen";

		/// <summary>
		/// Screen prefab path for home.
		/// </summary>
		public const string HomeScreen = "Screen/HomeScreen";

		// クエスト 簡易ウェーブ選択
		public const string QuestSelectScreen = "Screen/QuestSelect/QuestSelectScreen";

		//クエスト デッキ選択
		public const string QuestSelectDeckScreen = "screen/QuestSelect/QuestSelectDeckScreen";
        //クエスト　キャラ選択
        public const string QuestSlayersScreen = "screen/QuestSelect/QuestSlayersScreen";

        /// <summary>
        /// The quest select parts sit in "Parts/QuestSelect/", mirroring the QuestSelect screen
        /// folder.
        /// </summary>
        public const string QuestSelectStageInfoParts = "Parts/QuestSelect/QuestSelectStageInfoParts";
		/// <summary>
		/// Quest info part, in the same folder as the stage info part.
		/// </summary>
		public const string QuestSelectQuestInfoParts = "Parts/QuestSelect/QuestSelectQuestInfoParts";
		/// <summary>
		/// The reward list and reward item paths are a pair; the event reward pair after them
		/// mirrors it in the same folder.
		/// </summary>
		public const string QuestSelectRewardListParts = "Parts/QuestSelect/QuestSelectRewardListParts";
		public const string QuestSelectRewardItemParts = "Parts/QuestSelect/QuestSelectRewardItemParts";
		/// <summary>
		/// Event version of the reward list path.
		/// </summary>
		public const string QuestSelectEventRewardListParts = "Parts/QuestSelect/QuestSelectEventRewardListParts";
		/// <summary>
		/// Event version of the reward item path.
		/// </summary>
		public const string QuestSelectEventRewardItemParts = "Parts/QuestSelect/QuestSelectEventRewardItemParts";
		/// <summary>
		/// Quest select thumbnail info part path.
		/// </summary>
		public const string QuestSelectThumbnailInfoParts = "Parts/QuestSelect/QuestSelectThumbnailInfoParts";

		// メインクエストHUD
		public const string QuestScreen = "Screen/QuestScreen";
		/// <summary>
		/// Unlike QuestEffectValueTextParts, the quest HUD parts sit directly under "Parts/" with
		/// no "Quest/" folder.
		/// </summary>
		public const string QuestHudParts = "Parts/QuestHudParts";
		/// <summary>
		/// Sits directly under "Parts/".
		/// </summary>
		public const string QuestStudentParts = "Parts/QuestStudentParts";
		/// <summary>
		/// The skill icon and skill effect icon paths differ by "Effect" only.
		/// </summary>
		public const string QuestSkillIconParts = "Parts/QuestSkillIconParts";
		/// <summary>
		/// Path for the skill effect icon part.
		/// </summary>
		public const string QuestSkillEffectIconParts = "Parts/QuestSkillEffectIconParts";
		/// <summary>
		/// Ejected card part path, also directly under "Parts/".
		/// </summary>
		public const string QuestEjectedCardParts = "Parts/QuestEjectedCardParts";
		/// <summary>
		/// Path for the mini character part.
		/// </summary>
		public const string QuestMiniCharacterParts = "Parts/QuestMiniCharacterParts";
		/// <summary>
		/// Path for the line part.
		/// </summary>
		public const string QuestLineParts = "Parts/QuestLineParts";
		/// <summary>
		/// Path for the selected card part.
		/// </summary>
		public const string QuestSelectedCardParts = "Parts/QuestSelectedCardParts";
		/// <summary>
		/// A different path from MenuParts ("Parts/Menu/MenuParts").
		/// </summary>
		public const string QuestMenuParts = "Parts/QuestMenuParts";
		/// <summary>
		/// Path for the section start effect part.
		/// </summary>
		public const string QuestSectionStartEffectParts = "Parts/QuestSectionStartEffectParts";
		/// <summary>
		/// Path for the cut-in part; its timing values are in QuestSpYokaiAtkCutinAnimation.
		/// </summary>
		public const string QuestSpYokaiAtkCutinParts = "Parts/QuestSpYokaiAtkCutinParts";

		/// <summary>
		/// The three result parts share the "Parts/QuestResult..." name prefix.
		/// </summary>
		public const string QuestResultExpParts = "Parts/QuestResultExpParts";
		/// <summary>
		/// The gained item and dropped item result paths differ in one word.
		/// </summary>
		public const string QuestResultGainItemParts = "Parts/QuestResultGainItemParts";
		/// <summary>
		/// Dropped item result part path.
		/// </summary>
		public const string QuestResultDropItemParts = "Parts/QuestResultDropItemParts";

		/// <summary>
		/// The only quest part here placed in a "Parts/Quest/" subfolder.
		/// </summary>
		public const string QuestEffectValueTextParts = "Parts/Quest/QuestEffectValueTextParts";
		// ランクアップ演出
		public const string RankupEffect = "anim_rankup" + BundleSeparater + "Rankup";

		// メニュー全般
		public const string MenuParts = "Parts/Menu/MenuParts";

		// 料金履歴画面
		public const string MenuMoneyHistoryScreen = "Screen/MenuMoneyHistoryScreen";
		/// <summary>
		/// Menu parts sit in "Parts/Menu/"; the screen itself is under "Screen/".
		/// </summary>
		public const string MenuMoneyHistoryParts = "Parts/Menu/MenuMoneyHistoryParts";

		// プロフィール画面
		public const string MenuUserProfileScreen = "Screen/MenuUserProfileScreen";
		/// <summary>
		/// The profile parts all start with "Parts/Menu/MenuProfile".
		/// </summary>
		public const string MenuProfileCharacterParts = "Parts/Menu/MenuProfileCharacterParts";
		/// <summary>
		/// Path for the background thumbnail part.
		/// </summary>
		public const string MenuProfileBackgroundThumbParts = "Parts/Menu/MenuProfileBackgroundThumbParts";
		/// <summary>
		/// Path for the element select part.
		/// </summary>
		public const string MenuProfileElementSelectParts = "Parts/Menu/MenuProfileElementSelectParts";
		/// <summary>
		/// The tag list, tag list cell and "not set" paths form one tag group.
		/// </summary>
		public const string MenuProfileTagListParts = "Parts/Menu/MenuProfileTagListParts";
		/// <summary>
		/// Path for one tag list cell.
		/// </summary>
		public const string MenuProfileTagListCellParts = "Parts/Menu/MenuProfileTagListCellParts";
		/// <summary>
		/// Path for the part used when a tag is not set.
		/// </summary>
		public const string MenuProfileTagNotSetParts = "Parts/Menu/MenuProfileTagNotSetParts";

		/// <summary>
		/// Another part in the menu folder.
		/// </summary>
		public const string MenuOtherParts = "Parts/Menu/MenuOtherParts";

		// プレゼント
		public const string PresentBoxParts = "Parts/PresentBox/PresentBoxParts";
		/// <summary>
		/// The present item and receive result item parts share the "Parts/PresentBox/" folder with
		/// the box part.
		/// </summary>
		public const string PresentItemParts = "Parts/PresentBox/PresentItemParts";
		/// <summary>
		/// Path for the receive result item part.
		/// </summary>
		public const string ReceiveResultItemParts = "Parts/PresentBox/ReceiveResultItemParts";
		
		// 簡易チュートリアル
		public const string EasyTutorialParts = "Parts/Tutorial/EasyTutorialParts";
		
		// -------------------------------------------------------------------------------
		// ストーリー.
		// -------------------------------------------------------------------------------
		//ストーリー選択.
		public const string StoryListScreen = "Screen/StoryListScreen";
		/// <summary>
		/// The story list paths drop the "StoryList" prefix from the final segment, which is simply
		/// "MainChapterInfoParts".
		/// </summary>
		public const string StoryListMainChapterInfoParts = "Parts/StoryList/MainChapterInfoParts";
		/// <summary>
		/// Path for the character chapter info part.
		/// </summary>
		public const string StoryListCharacterChapterInfoParts = "Parts/StoryList/CharacterChapterInfoParts";
		/// <summary>
		/// Path for the event chapter info part.
		/// </summary>
		public const string StoryListEventChapterInfoParts = "Parts/StoryList/EventChapterInfoParts";
		/// <summary>
		/// Path for the episode info part.
		/// </summary>
		public const string StoryListEpisodeInfoParts = "Parts/StoryList/EpisodeInfoParts";
		//ストーリー再生.
		public const string StoryScreen = "Screen/StoryScreen";
		/// <summary>
		/// A different path from the common FlashScreenParts because the folder differs.
		/// </summary>
		public const string StoryFlashScreenParts = "Parts/Story/FlashScreenParts";
		/// <summary>
		/// Also separate from the common BackgroundParts by folder.
		/// </summary>
		public const string StoryBackgroundParts = "Parts/Story/BackgroundParts";
		/// <summary>
		/// Path for the story character part.
		/// </summary>
		public const string StoryCharacterParts = "Parts/Story/CharacterParts";
		/// <summary>
		/// Path for the story item part.
		/// </summary>
		public const string StoryItemParts = "Parts/Story/ItemParts";
		/// <summary>
		/// Path for the story "other" part.
		/// </summary>
		public const string StoryOtherParts = "Parts/Story/OtherParts";
		/// <summary>
		/// The log and log info paths are a pair.
		/// </summary>
		public const string StoryLogParts = "Parts/Story/LogParts";
		/// <summary>
		/// Path for the log info part.
		/// </summary>
		public const string StoryLogInfoParts = "Parts/Story/LogInfoParts";
		
		// -------------------------------------------------------------------------------
		// 宿舎.
		// -------------------------------------------------------------------------------
		public const string DormitoryTopScreen = "Screen/DormitoryTopScreen";
		/// <summary>
		/// Dormitory screens use "Screen/", their parts "Parts/Dormitory/".
		/// </summary>
		public const string DormitoryRoomListScreen = "Screen/DormitoryRoomListScreen";
		/// <summary>
		/// Screen path for the room top.
		/// </summary>
		public const string DormitoryRoomTopScreen = "Screen/DormitoryRoomTopScreen";

		/// <summary>
		/// The room list and single room paths are a pair.
		/// </summary>
		public const string DormitoryRoomListParts = "Parts/Dormitory/DormitoryRoomListParts";
		/// <summary>
		/// Path for a single room in the list.
		/// </summary>
		public const string DormitoryRoomListRoomParts = "Parts/Dormitory/DormitoryRoomListRoomParts";
		/// <summary>
		/// The room menu parts share the "Parts/Dormitory/DormitoryRoom" prefix and differ in the
		/// menu name.
		/// </summary>
		public const string DormitoryRoomTopMenuParts = "Parts/Dormitory/DormitoryRoomTopMenuParts";
		/// <summary>
		/// Path for the room info menu part.
		/// </summary>
		public const string DormitoryRoomInfoMenuParts = "Parts/Dormitory/DormitoryRoomInfoMenuParts";
		/// <summary>
		/// Path for the room gift menu part.
		/// </summary>
		public const string DormitoryRoomGiftMenuParts = "Parts/Dormitory/DormitoryRoomGiftMenuParts";
		/// <summary>
		/// Path for the room care menu part.
		/// </summary>
		public const string DormitoryRoomCareMenuParts = "Parts/Dormitory/DormitoryRoomCareMenuParts";
		/// <summary>
		/// Path for the room voice menu part.
		/// </summary>
		public const string DormitoryRoomVoiceMenuParts = "Parts/Dormitory/DormitoryRoomVoiceMenuParts";
		/// <summary>
		/// Path for the room stamp menu part.
		/// </summary>
		public const string DormitoryRoomStampMenuParts = "Parts/Dormitory/DormitoryRoomStampMenuParts";
		/// <summary>
		/// Sits in the dormitory folder without the "Dormitory" name prefix.
		/// </summary>
		public const string CarePointGaugeParts = "Parts/Dormitory/CarePointGaugeParts";

		/// <summary>
		/// The Yokai room list has its own screen path, while its part shares the dormitory folder.
		/// </summary>
		public const string YokaiRoomListScreen = "Screen/YokaiRoomListScreen";
		/// <summary>
		/// Yokai room list part, in the dormitory folder.
		/// </summary>
		public const string YokaiRoomListParts = "Parts/Dormitory/YokaiRoomListParts";

		/// <summary>
		/// The non-room dormitory parts share the "Parts/Dormitory/Dormitory" prefix.
		/// </summary>
		public const string DormitoryVoiceParts = "Parts/Dormitory/DormitoryVoiceParts";
		/// <summary>
		/// Path for the dormitory care part.
		/// </summary>
		public const string DormitoryCareParts = "Parts/Dormitory/DormitoryCareParts";
		/// <summary>
		/// Path for the dormitory gift part.
		/// </summary>
		public const string DormitoryGiftParts = "Parts/Dormitory/DormitoryGiftParts";
		/// <summary>
		/// Path for the dormitory stamp part.
		/// </summary>
		public const string DormitoryStampParts = "Parts/Dormitory/DormitoryStampParts";
		/// <summary>
		/// Path for the dormitory menu part.
		/// </summary>
		public const string DormitoryMenuParts = "Parts/Dormitory/DormitoryMenuParts";
		/// <summary>
		/// Path for the pat gauge part.
		/// </summary>
		public const string DormitoryPatGaugeParts = "Parts/Dormitory/DormitoryPatGaugeParts";
		/// <summary>
		/// Separate from the common CharacterPoseParts path.
		/// </summary>
		public const string DormitoryCharacterPoseParts = "Parts/Dormitory/DormitoryCharacterPoseParts";

		// -------------------------------------------------------------------------------
		// アルバム.
		// -------------------------------------------------------------------------------
		public const string AlbumScreen = "Screen/AlbumScreen";

		/// <summary>
		/// Album grid part, in the "Parts/Album/" folder.
		/// </summary>
		public const string AlbumGridParts = "Parts/Album/AlbumGridParts";

		// -------------------------------------------------------------------------------
		// キャラ強化.
		// -------------------------------------------------------------------------------
		public const string UnitTopScreen = "Screen/UnitTopScreen";
		/// <summary>
		/// Unit screens are under "Screen/" and unit parts under "Parts/Unit/".
		/// </summary>
		public const string UnitListScreen = "Screen/UnitListScreen";
		/// <summary>
		/// Screen path for unit strengthening.
		/// </summary>
		public const string UnitStrengthenScreen = "Screen/UnitStrengthenScreen";

		/// <summary>
		/// Path for the unit status part.
		/// </summary>
		public const string UnitStatusParts = "Parts/Unit/UnitStatusParts";
		/// <summary>
		/// The list, list cell and remove cell paths form one group.
		/// </summary>
		public const string UnitListParts = "Parts/Unit/UnitListParts";
		/// <summary>
		/// Path for one unit list cell.
		/// </summary>
		public const string UnitListCellParts = "Parts/Unit/UnitListCellParts";
		/// <summary>
		/// Path for the list remove cell.
		/// </summary>
		public const string UnitListRemoveCellParts = "Parts/Unit/UnitListRemoveCellParts";
		/// <summary>
		/// Path for a strengthen item cell.
		/// </summary>
		public const string UnitStrengthenItemCellParts = "Parts/Unit/UnitStrengthenItemCellParts";
		/// <summary>
		/// Item and skill item count selectors are separate prefabs.
		/// </summary>
		public const string UnitStrengthenItemCountSelectParts = "Parts/Unit/UnitStrengthenItemCountSelectParts";
		/// <summary>
		/// Count selector path for skill items.
		/// </summary>
		public const string UnitStrengthenSkillItemCountSelectParts = "Parts/Unit/UnitStrengthenSkillItemCountSelectParts";
		/// <summary>
		/// Part path for the evolution effect.
		/// </summary>
		public const string UnitEvolutionEffectParts = "Parts/Unit/UnitEvolutionEffectParts";

		// -------------------------------------------------------------------------------
		// デッキ編成.
		// -------------------------------------------------------------------------------
		public const string DeckEditTopScreen = "Screen/DeckEditTopScreen";
		/// <summary>
		/// The top and list deck screens differ only by "Top" against "List".
		/// </summary>
		public const string DeckEditListScreen = "Screen/DeckEditListScreen";

		/// <summary>
		/// Deck parts live in "Parts/Deck/".
		/// </summary>
		public const string DeckEditInfoParts = "Parts/Deck/DeckEditInfoParts";
		/// <summary>
		/// Path for the deck status part.
		/// </summary>
		public const string DeckEditStatusParts = "Parts/Deck/DeckEditStatusParts";

		// -------------------------------------------------------------------------------
		// アイテム一覧.
		// -------------------------------------------------------------------------------
		public const string ItemListParts = "Parts/ItemList/ItemListParts";
		/// <summary>
		/// The item list and single item paths share the "Parts/ItemList/" folder.
		/// </summary>
		public const string ItemListItemParts = "Parts/ItemList/ItemListItemParts";

		// -------------------------------------------------------------------------------
		// ショップ.
		// -------------------------------------------------------------------------------
		public const string ShopScreen = "Screen/ShopScreen";
		/// <summary>
		/// Shop parts are in "Parts/Shop/".
		/// </summary>
		public const string ShopAgeParts = "Parts/Shop/ShopAgeParts";
		
		/// <summary>
		/// Screen path for money products.
		/// </summary>
		public const string ShopMoneyProductScreen = "Screen/ShopMoneyProductScreen";
		/// <summary>
		/// The normal and sale money selectors are separate prefabs.
		/// </summary>
		public const string ShopMoneySelectParts = "Parts/Shop/ShopMoneySelectParts";
		/// <summary>
		/// Sale variant of the money selector path.
		/// </summary>
		public const string ShopMoneySelectSaleParts = "Parts/Shop/ShopMoneySelectSaleParts";
		/// <summary>
		/// Path for the stamina repair product part.
		/// </summary>
		public const string ShopRepairStaminaProductParts = "Parts/Shop/ShopRepairStaminaProductParts";
		
		/// <summary>
		/// Screen path for item products.
		/// </summary>
		public const string ShopItemProductScreen = "Screen/ShopItemProductScreen";
		/// <summary>
		/// Path for the item product part.
		/// </summary>
		public const string ShopItemProductParts = "Parts/Shop/ShopItemProductParts";

		//--------------------------------------------------------------
		// ガチャ.
		//--------------------------------------------------------------
		public const string GachaScreen = "Screen/Gacha/GachaScreen";
		/// <summary>
		/// The gacha part paths start with "parts/" in lowercase, while the screens start with
		/// "Screen/".
		/// </summary>
		public const string GachaInfoParts = "parts/Gacha/InfoParts";
		/// <summary>
		/// The screen segment is "GachaEmissionsScreen", with the "s" after "Emission".
		/// </summary>
		public const string GachaEmissionScreen = "Screen/Gacha/GachaEmissionsScreen";
		/// <summary>
		/// Path for the rate info part.
		/// </summary>
		public const string GachaRateInfoParts = "parts/Gacha/RateInfoParts";
		/// <summary>
		/// The history and history info paths are a pair.
		/// </summary>
		public const string GachaHistoryParts = "parts/Gacha/HistoryParts";
		/// <summary>
		/// Path for the history info part.
		/// </summary>
		public const string GachaHistoryInfoParts = "parts/Gacha/HistoryInfoParts";
		/// <summary>
		/// Screen path for the gacha animation.
		/// </summary>
		public const string GachaAnimationScreen = "Screen/Gacha/GachaAnimationScreen";
		/// <summary>
		/// Screen path for the gacha result.
		/// </summary>
		public const string GachaResultScreen = "Screen/Gacha/GachaResultScreen";
		/// <summary>
		/// Path for the result grid part.
		/// </summary>
		public const string GachaResultGridParts = "parts/Gacha/ResultGridParts";

		/// <summary>
		/// Timing, colour and scale values for quest select animations; durations are floats in
		/// seconds, in line with the per-second notes elsewhere in this class.
		/// </summary>
		public static class QuestSelectAnimation
		{
			/// <summary>
			/// A period of 0 sits next to the 0.7 duration.
			/// </summary>
			public const float GuildBonusDuration = 0.7f;
			/// <summary>
			/// Period value for the guild bonus effect.
			/// </summary>
			public const float GuildBonusPeriod = 0.0f;
			/// <summary>
			/// The start and end colours share the same RGB, so only alpha changes, from 0.5 to 0.
			/// </summary>
			public static readonly Color GuildBonusStrokeStartColor = new Color(0.9411765f, 0.3254902f, 0.3137255f, 0.5f);
			/// <summary>
			/// End colour for the guild bonus stroke.
			/// </summary>
			public static readonly Color GuildBonusStrokeEndColor = new Color(0.9411765f, 0.3254902f, 0.3137255f, 0.0f);

			/// <summary>
			/// The fade time and the disabled alpha are both 0.5; the alpha is a 0 to 1 value, not
			/// a time.
			/// </summary>
			public const float StageNameFadeTime = 0.5f;
			/// <summary>
			/// Alpha value for disabled stage name text.
			/// </summary>
			public const float StageNameTextDisableAlpha = 0.5f;

			/// <summary>
			/// Scale goes from (1,1,1) to (0.9,0.9,1), a 10% shrink in x and y with z fixed, paired
			/// with 0.5 seconds.
			/// </summary>
			public const float DropRateUpDuration = 0.5f;
			/// <summary>
			/// Start scale for the drop rate up effect.
			/// </summary>
			public static readonly Vector3 DropRateUpStartScale = new Vector3(1.0f, 1.0f, 1f);
			/// <summary>
			/// End scale for the drop rate up effect.
			/// </summary>
			public static readonly Vector3 DropRateUpEndScale = new Vector3(0.9f, 0.9f, 1f);
		}

		/// <summary>
		/// Quest HUD timings in seconds, plus two position offsets.
		/// </summary>
		public static class QuestHudAnimation
		{
			//
			// アニメーションの期間
			//
			// 攻撃モードから通常モードへの切り替え
			public const float FromToAttackModeDuration = 0.3f;

			// 生徒の切り替え演出
			public const float ChangeDuration = 0.3f;

			// スキルエフェクトアイコン
			public const float SkillEffectIconDuration = 0.2f;

			// 親密度表示
			public const float ShowHideAddIntimacyDuration = 0.25f;
			/// <summary>
			/// A separate wait value that sits beside the 0.25-second show and hide duration.
			/// </summary>
			public const float WaitAddIntimacyDuration = 0.35f;

			// 一人になったときの HP と攻撃ボタンの点滅
			public const float DangerBlinkDuration = 1.0f;
			/// <summary>
			/// A period of 0.25 inside a 1.0 duration; the duration is four times the period.
			/// </summary>
			public const float DangerBlinkPeriod = 0.25f;

			// ストックのエフェクト（ドロップアイテム演出）
			public const float EffectEndAlpha = 0.5f;
			/// <summary>
			/// End alpha and duration for the stock effect, both 0.5.
			/// </summary>
			public const float EffectEndDuration = 0.5f;

			// 幸運した時の Luck 演出
			public const float AddLuckMoveUpDuration = 0.25f;
			/// <summary>
			/// The luck effect has three timing parts: a 0.25 move up, a 0.35 stay and a 0.5 delay.
			/// </summary>
			public const float AddLuckStayDuration = 0.35f;
			/// <summary>
			/// Delay for the luck effect.
			/// </summary>
			public const float AddLuckDelay = 0.5f;

			// 現在操作中の生徒表示を動かす時間
			public const float CurrentActiveStudentDuration = 0.5f;
			/// <summary>
			/// Alpha runs from 0.15 to 1.0, both inside the 0 to 1 alpha range.
			/// </summary>
			public const float CurrentActiveStudentStartAlpha = 0.15f;
			/// <summary>
			/// End alpha for the active student display.
			/// </summary>
			public const float CurrentActiveStudentEndAlpha = 1.0f;

			// 攻撃可能状態時の攻撃ボタンのエフェクト
			public const float AttackButtonEffectDuration = 0.8f;
			/// <summary>
			/// A 0.8 duration and a longer 1.5 period.
			/// </summary>
			public const float AttackButtonEffectPeriod = 1.5f;


			/// <summary>
			/// Offset straight up by 20 units in y; the intimacy offset below is half that.
			/// </summary>
			public static readonly Vector3 ChangeDeltaPos = new Vector3(0.0f, 20.0f, 0.0f);
			/// <summary>
			/// Upward offset of 10 units in y for the intimacy display.
			/// </summary>
			public static readonly Vector3 AddIntimacyDeltaPos = new Vector3(0.0f, 10.0f, 0.0f);
		}

		/// <summary>
		/// Quest character timings in seconds, plus distances and shadow offsets.
		/// </summary>
		public static class QuestCharacterAnimation
		{
			//
			// アニメーションの期間
			//
			public const float AttackSlideInDuration = 0.25f;
			/// <summary>
			/// With the slide-in before it and the slide-out after it, the three attack phase
			/// values add up to 0.25 + 0.3 + 0.35 = 0.9.
			/// </summary>
			public const float AttackWaitDuration = 0.3f;
			/// <summary>
			/// Slide-out time for an attack.
			/// </summary>
			public const float AttackSlideOutDuration = 0.35f;
			/// <summary>
			/// The skill phases add up to 0.25 + 0.7 + 0.35 = 1.3; only the wait differs from the
			/// attack phases.
			/// </summary>
			public const float UseSkillSlideInDuration = 0.25f;
			/// <summary>
			/// Wait time while a skill is used.
			/// </summary>
			public const float UseSkillWaitDuration = 0.7f;
			/// <summary>
			/// Slide-out time after a skill.
			/// </summary>
			public const float UseSkillSlideOutDuration = 0.35f;
			/// <summary>
			/// Duration for showing the delta value.
			/// </summary>
			public const float ShowDeltaDuration = 0.2f;
			/// <summary>
			/// Duration for a slide.
			/// </summary>
			public const float SlideDuration = 0.4f;
			/// <summary>
			/// Damage, repair and death all use 0.5.
			/// </summary>
			public const float DamageDuration = 0.5f;
			/// <summary>
			/// Duration for repair.
			/// </summary>
			public const float RepairDuration = 0.5f;
			/// <summary>
			/// Duration for death.
			/// </summary>
			public const float DeadDuration = 0.5f;
			/// <summary>
			/// Wait before the next character is shown.
			/// </summary>
			public const float NextCharacterShowWaitDuration = 0.25f;
			/// <summary>
			/// Damage text moves 40 units, or 50 when it has extra text.
			/// </summary>
			public const float DamageTextMoveY = 40.0f;
			/// <summary>
			/// Move distance for damage text that has extra text.
			/// </summary>
			public const float DamageTextWithTextMoveY = 50.0f;
			/// <summary>
			/// Damage text timing before the wait.
			/// </summary>
			public const float DamageTextToWait = 0.35f;
			/// <summary>
			/// Damage text wait time.
			/// </summary>
			public const float DamageTextWait = 0.5f;
			/// <summary>
			/// Duration for the knockback.
			/// </summary>
			public const float DamageKnockbackDuration = 0.5f;
			/// <summary>
			/// The knockback is 100 units along x only.
			/// </summary>
			public static readonly Vector3 DamageKnockback = new Vector3(100.0f, 0.0f, 0.0f);
			/// <summary>
			/// Duration for the damage shake.
			/// </summary>
			public const float DamageShakeDuration = 0.35f;
			/// <summary>
			/// The shake is 12 units along y only.
			/// </summary>
			public static readonly Vector3 DamageShakeMagnitude = new Vector3(0.0f, 12.0f, 0.0f);

			/// <summary>
			/// Jump time for the game clear effect.
			/// </summary>
			public const float GameClearJumpTime = 0.42f;
			/// <summary>
			/// Wait time for the game clear effect.
			/// </summary>
			public const float GameClearWaitTime = 0.5f;
			/// <summary>
			/// Derived at compile time as 0.42 + 0.5 = 0.92, so changing either part changes this
			/// total.
			/// </summary>
			public const float GameClearDuration = GameClearJumpTime + GameClearWaitTime;
			/// <summary>
			/// Upward move distance for the game clear jump.
			/// </summary>
			public const float GameClearJumpMoveY = 50.0f;
			/// <summary>
			/// Scale duration for game clear.
			/// </summary>
			public const float GameClearScaleDuration = 0.15f;
			/// <summary>
			/// Scale wait for game clear.
			/// </summary>
			public const float GameClearScaleWait = 0.05f;
			/// <summary>
			/// The body scales to 0.9 and its shadow to 0.8 in x and y.
			/// </summary>
			public static readonly Vector3 GameClearScale = new Vector3(0.9f, 0.9f, 1.0f);
			/// <summary>
			/// Shadow scale for game clear.
			/// </summary>
			public static readonly Vector3 GameClearShadowScale = new Vector3(0.8f, 0.8f, 1.0f);

			/// <summary>
			/// Declared as Vector2 but built with the two-argument Vector3 constructor, which sets
			/// z to 0; Unity's implicit Vector3-to-Vector2 conversion drops z, so the stored value
			/// is (-3, 6).
			/// </summary>
			public static readonly Vector2 ShadowIdlingPosition = new Vector3(-3.0f, 6.0f);
			/// <summary>
			/// Stored as (3, 8) after the same conversion.
			/// </summary>
			public static readonly Vector2 ShadowAttackPosition = new Vector3(3.0f, 8.0f);
			/// <summary>
			/// Stored as (-7, 8).
			/// </summary>
			public static readonly Vector2 ShadowDamagePosition = new Vector3(-7.0f, 8.0f);
		}

		/// <summary>
		/// Timings and scales for the selected card animation, in seconds.
		/// </summary>
		public static class QuestSelectedCardAnimation
		{
			//
			// アニメーションの期間
			//
			public const float WaitDuration = 1.0f;
			/// <summary>
			/// Hide duration for the selected card.
			/// </summary>
			public const float HideDuration = 0.35f;
			/// <summary>
			/// Each slide takes 0.08 and the interval is 0.03, shorter than one slide.
			/// </summary>
			public const float SlideDuration = 0.08f;
			/// <summary>
			/// Interval between slides.
			/// </summary>
			public const float SlideInterval = 0.03f;
			/// <summary>
			/// Base delay at the end of the slide.
			/// </summary>
			public const float SlideEndBaseDelay = 0.3f;
			/// <summary>
			/// Delay for the special effect.
			/// </summary>
			public const float SpEffectDelay = 0.5f;
			/// <summary>
			/// Fade-in duration for the attribute icon.
			/// </summary>
			public const float AttrIconFadeInDuration = 0.1f;
			/// <summary>
			/// Scale duration for the attribute text icon.
			/// </summary>
			public const float AttrTextIconScaleDuration = 0.4f;
			/// <summary>
			/// Delay for the effect text.
			/// </summary>
			public const float EffectTextDelay = 0.25f;
			/// <summary>
			/// Slide duration for the effect text.
			/// </summary>
			public const float EffectTextSlideDuration = 0.25f;
			/// <summary>
			/// Delay for the effect text icon.
			/// </summary>
			public const float EffectTextIconDelay = 0.35f;
			/// <summary>
			/// Slide duration for the cut-in title.
			/// </summary>
			public const float SpYokaiAtkTitleSlideDuration = 0.3f;
			/// <summary>
			/// Delay for the cut-in symbol.
			/// </summary>
			public const float SpYokaiAtkSymbolDelay = 0.4f;
			/// <summary>
			/// Scale duration for the cut-in symbol.
			/// </summary>
			public const float SpYokaiAtkSymbolScaleDuration = 0.2f;
			/// <summary>
			/// A single float scale of 3.0, unlike EffectTextIconStartScale below, which is a full
			/// vector.
			/// </summary>
			public const float SpYokaiAtkSymbolStartScale = 3.0f;
			/// <summary>
			/// Start alpha for the cut-in symbol.
			/// </summary>
			public const float SpYokaiAtkSymbolStartAlpha = 0.3f;
			/// <summary>
			/// Wait before hiding.
			/// </summary>
			public const float HideWaitDuration = 1.0f;
			/// <summary>
			/// Starts at 15 times size in x and y with z at 1.
			/// </summary>
			public static readonly Vector3 EffectTextIconStartScale = new Vector3(15.0f, 15.0f, 1.0f);
		}

		/// <summary>
		/// Dormitory timings, scales and colours.
		/// </summary>
		public static class DormitoryAnimation
		{
			//
			// アニメーションの期間
			//
			public const float CarePointGaugeDuration = 2.0f;
			/// <summary>
			/// Effect duration for the care point gauge.
			/// </summary>
			public const float CarePointGaugeEffectDuration = 0.7f;
			/// <summary>
			/// Duration for gaining care points.
			/// </summary>
			public const float CareGainPointDuration = 1f;

			//メニューのスライドアニメーション
			public const float MenuSlideAnimation = 0.3f;

			//通常と長押しのモード切替アニメーション
			public const float PatModeChangeAnimation = 0.3f;

			//なでなでゲージ満タンの演出
			public const float PatGaugeMaxScaleAnimation = 0.4f;
			/// <summary>
			/// Fade delay for the full pat gauge effect.
			/// </summary>
			public const float PatGaugeMaxFadeDelay = 0.3f;
			/// <summary>
			/// Fade time for the full pat gauge effect.
			/// </summary>
			public const float PatGaugeMaxFadeAnimation = 0.09f;
			/// <summary>
			/// Grows to 1.28 in x and y with z left at 1.
			/// </summary>
			public static readonly Vector3 PatGaugeMaxTargeScale = new Vector3(1.28f, 1.28f, 1f);

			//フィーバー演出.
			public const float FeverDuration = 0.7f;
			/// <summary>
			/// The fever duration, period and both colours hold the same numbers as the GuildBonus
			/// values in QuestSelectAnimation, but they are separate fields, so changing one set
			/// leaves the other alone.
			/// </summary>
			public const float FeverPeriod = 0.0f;
			/// <summary>
			/// Start colour for the fever stroke.
			/// </summary>
			public static readonly Color FeverStrokeStartColor = new Color(0.9411765f, 0.3254902f, 0.3137255f, 0.5f);
			/// <summary>
			/// End colour for the fever stroke.
			/// </summary>
			public static readonly Color FeverStrokeEndColor = new Color(0.9411765f, 0.3254902f, 0.3137255f, 0.0f);
		}

		/// <summary>
		/// Strengthen screen timings and scales.
		/// </summary>
		public static class StrengthenAnimation
		{
			/// <summary>
			/// Fade-out duration for the feed card.
			/// </summary>
			public const float FeedCardFadeOutDuration = 0.5f;
			/// <summary>
			/// Feed cards scale to 1.3 and feed items to 2 in x and y.
			/// </summary>
			public static readonly Vector3 FeedCardScale = new Vector3(1.3f, 1.3f, 1f);
			/// <summary>
			/// Scale for feed items.
			/// </summary>
			public static readonly Vector3 FeedItemScale = new Vector3(2f, 2f, 1f);
			/// <summary>
			/// Duration for the exp bar's maximum progress.
			/// </summary>
			public const float ExpBarMaxProgressDuration = 0.5f;
		}

		/// <summary>
		/// Login bonus timings and scales.
		/// </summary>
		public static class LoginBonusAnimation
		{
			/// <summary>
			/// Delay for the login bonus effect.
			/// </summary>
			public const float EffectDelay = 0.25f;
			/// <summary>
			/// Duration for the stamp effect.
			/// </summary>
			public const float StampEffectDuration = 0.396f;
			/// <summary>
			/// The stamp starts at 1.5 in x and y.
			/// </summary>
			public static readonly Vector3 StampStartScale = new Vector3(1.5f, 1.5f, 1f);

			/// <summary>
			/// Delay for the received item effect.
			/// </summary>
			public const float ReceivedItemEffectDelay = 0.5f;

			/// <summary>
			/// Timings and scales for the received item effect.
			/// </summary>
			public static class ReceivedItem
			{
				/// <summary>
				/// Fade-in duration for a received item.
				/// </summary>
				public const float FadeInDuration = 0.4f;

				/// <summary>
				/// Scale duration for the frame.
				/// </summary>
				public const float FrameScaleDuration = 0.1f;

				/// <summary>
				/// Scale delay for the circle.
				/// </summary>
				public const float CircleScaleDelay = 0.5f;
				/// <summary>
				/// Initial scale duration for the circle.
				/// </summary>
				public const float CircleInitScaleDuration = 0.2f;
				/// <summary>
				/// Scale duration for the circle.
				/// </summary>
				public const float CircleScaleDuration = 0.8f;
				/// <summary>
				/// Fade-in delay for the circle.
				/// </summary>
				public const float CircleFadeInDelay = 0.8f;
				/// <summary>
				/// Fade-in duration for the circle.
				/// </summary>
				public const float CircleFadeInDuration = 0.6f;

				/// <summary>
				/// Delay for the shine effect.
				/// </summary>
				public const float ShineEffectDelay = 0.6f;
				/// <summary>
				/// Fade-in duration for the shine.
				/// </summary>
				public const float ShineFadeInDuration = 0.6f;
				/// <summary>
				/// Base rotation duration for the shine.
				/// </summary>
				public const float ShineRotateBaseDuration = 6f;
				/// <summary>
				/// Extra rotation duration added for the shine.
				/// </summary>
				public const float ShineRotateAddDuration = 4f;

				/// <summary>
				/// Duration for the start effect.
				/// </summary>
				public const float StartEffectDuration = 1.0f;

				/// <summary>
				/// These two vectors are plain static fields, not readonly, so an assignment
				/// anywhere changes the value for every later reader.
				/// </summary>
				public static Vector3 CircleInitToScale = new Vector3(0.8f, 0.8f, 1f);
				/// <summary>
				/// Target scale of 1.1 for the circle.
				/// </summary>
				public static Vector3 CircleToScale = new Vector3(1.1f, 1.1f, 1f);
				/// <summary>
				/// Seven delays in seconds, not in ascending order; index 3 (0.1) comes before
				/// index 1 (0.4). readonly stops the array from being replaced, but its elements
				/// can still be written.
				/// </summary>
				public static readonly float[] StarEffectDelay = new float[] { 0.0f, 0.4f, 0.8f, 0.1f, 0.6f, 0.25f, 0.9f };
			}
		}

		/// <summary>
		/// Home sale movement values: a start position, a delay and a table of move parameters.
		/// </summary>
		public static class HomeSaleAnimation
		{
			/// <summary>
			/// The start position is the zero vector.
			/// </summary>
			public static readonly Vector2 StartPos = Vector2.zero;
			/// <summary>
			/// Delay for the home sale animation.
			/// </summary>
			public const float Delay = 1.5f;
			/// <summary>
			/// Packs one move step: an offset, out and in durations, and an out easing.
			/// </summary>
			public struct Parameter
			{
				/// <summary>
				/// Only the y offset is stored; it is private and read only through MovePos.
				/// </summary>
				float y;
				public float MoveOutDuration;
				public float MoveInDuration;
				/// <summary>
				/// Easing used when moving out.
				/// </summary>
				public GoEaseType OutEasing;

				/// <summary>
				/// Stores its arguments unchanged; an int such as -14 is converted to float on the
				/// call.
				/// </summary>
				public Parameter(float y, float outDuration, float inDuration, GoEaseType outEasing)
				{
					this.y = y;
					MoveOutDuration = outDuration;
					MoveInDuration = inDuration;
					OutEasing = outEasing;
				}
				/// <summary>
				/// Builds a new Vector2 on every read, with x always 0 and y taken from the
				/// constructor.
				/// </summary>
				public Vector2 MovePos
				{
					// Returns (0, y).
					get { return new Vector2(0f, y); }
				}
			}

			/// <summary>
			/// Two entries: the first moves to (0,-14) with a 1.0 out, a 0.03 in and ExpoEaseOut;
			/// the second moves to (0,-10) with a 0.33 out, a 0.03 in and Linear. readonly fixes
			/// the array reference but not its elements.
			/// </summary>
			public static readonly Parameter[] Params = new Parameter[]
			{
				new Parameter(-14, 1.0f, 0.03f, GoEaseType.ExpoEaseOut),
				new Parameter(-10, 0.33f, 0.03f, GoEaseType.Linear),
			};
		}

		/// <summary>
		/// Every field here is a plain static, not const or readonly, so an assignment at runtime
		/// changes the value for all code that reads it afterwards.
		/// </summary>
		public static class StoryAnimParam
		{
			/// <summary>
			/// The title timing values run from this start wait through to the final wait.
			/// </summary>
			public static float TitleStartWaitDuration = 0.25f;
			/// <summary>
			/// Scale duration for the story title.
			/// </summary>
			public static float TitleScaleDuration = 0.35f;
			/// <summary>
			/// Fade wait for the story title.
			/// </summary>
			public static float TitleFadeWaitDuration = 0.25f;
			/// <summary>
			/// Fade duration for the story title.
			/// </summary>
			public static float TitleFadeDuration = 0.35f;
			/// <summary>
			/// Duration for the title flower effect.
			/// </summary>
			public static float TitleFlowerDuration = 0.8f;
			/// <summary>
			/// Final wait for the story title.
			/// </summary>
			public static float TitleWaitDuration = 1.5f;

			/// <summary>
			/// Calm effect duration.
			/// </summary>
			public static float CalmDuration = 1.5f;
			/// <summary>
			/// Calm effect duration on the x axis.
			/// </summary>
			public static float CalmXDuration = 1f;
			
			/// <summary>
			/// Flash duration.
			/// </summary>
			public static float FlashDuration = 0.1f;
			/// <summary>
			/// Flash end duration.
			/// </summary>
			public static float FlashEndDuration = 0.35f;
			/// <summary>
			/// Delay, duration and end duration for the Yoketsu flash.
			/// </summary>
			public static float YoketsuFlashDelay = 0.3f;
			/// <summary>
			/// Duration for the Yoketsu flash.
			/// </summary>
			public static float YoketsuFlashDuration = 0.5f;
			/// <summary>
			/// End duration for the Yoketsu flash.
			/// </summary>
			public static float YoketsuFlashEndDuration = 0.35f;

			/// <summary>
			/// Duration for a background change.
			/// </summary>
			public static float BackgroundChangeDuration = 1.0f;

			/// <summary>
			/// Duration for switching characters.
			/// </summary>
			public static float CharaSwitchDuration = 0.35f;
			/// <summary>
			/// Duration for the character fade.
			/// </summary>
			public static float CharaFadeAnimDuration = 0.35f;
			/// <summary>
			/// Duration for the character slide.
			/// </summary>
			public static float CharaSlideAnimDuration = 0.35f;
			/// <summary>
			/// Duration for the character Yoketsu effect.
			/// </summary>
			public static float CharaYoketsuAnimDuration = 0.25f;
			/// <summary>
			/// Duration for the combined fade and slide.
			/// </summary>
			public static float CharaFadeSlideAnimDuration = 0.35f;
			/// <summary>
			/// An alpha value in the 0 to 1 range, not a duration.
			/// </summary>
			public static float CharaColorYoketsuEndAlpha = 0.6f;
			/// <summary>
			/// Duration for the combined fade, Yoketsu and slide.
			/// </summary>
			public static float CharaFadeYoketsuSlideAnimDuration = 0.65f;

			/// <summary>
			/// Slide duration for the character search.
			/// </summary>
			public static float CharaSearchSlideAnimDuration = 0.35f;
			/// <summary>
			/// Duration of the character search animation.
			/// </summary>
			public static float CharaSearchAnimDuration = 0.35f;
			/// <summary>
			/// Interval between character search steps.
			/// </summary>
			public static float CharaSearchAnimInterval = 0.4f;

			/// <summary>
			/// Four durations; the two direction tables below also hold four entries each.
			/// </summary>
			public static float[] CharaSearchDuration = new float[]
			{
				0.35f, 0.25f, 0.2f, 0.2f
			};

			/// <summary>
			/// Four x offsets: 20, 0, 10, 0.
			/// </summary>
			public static readonly Vector2[] CharaSearchRightDirection = new Vector2[]
			{
				new Vector2(20f, 0f),
				new Vector2(0f, 0f),
				new Vector2(10f, 0f),
				new Vector2(0f, 0f),
			};
            /// <summary>
            /// Mirrors the right-hand table with x negated: -20, 0, -10, 0.
            /// </summary>
            public static readonly Vector2[] CharaSearchLeftDirection = new Vector2[]
			{
				new Vector2(-20f, 0f),
				new Vector2(0f, 0f),
				new Vector2(-10f, 0f),
				new Vector2(0f, 0f),
			};

			/// <summary>
			/// Duration for the item animation.
			/// </summary>
			public static float ItemAnimDuration = 0.5f;

			/// <summary>
			/// Duration for the letter animation.
			/// </summary>
			public static float LetterAnimDuration = 0.5f;

			/// <summary>
			/// Wait time for the letter.
			/// </summary>
			public static float LetterWaitDuration = 3f;

			/// <summary>
			/// Duration for the "other" animation.
			/// </summary>
			public static float OtherAnimDuration = 0.35f;

			/// <summary>
			/// Duration for the menu animation.
			/// </summary>
			public static float MenuAnimDuration = 0.35f;

			/// <summary>
			/// The int literals are converted to float; the shake is 2 in x and y and 0 in z.
			/// </summary>
			public static readonly Vector3 ShakeMagnitude = new Vector3(2, 2, 0);
		}

		/// <summary>
		/// Banner fade timing.
		/// </summary>
		public static class BannerAnimation
		{
			/// <summary>
			/// Fade-in duration for banners.
			/// </summary>
			public const float FadeInDuration = 0.1f;
		}


		/// <summary>
		/// Animation group ids 1 and 2 are plain ints, so their values must not clash.
		/// </summary>
		public const int UIAnimationGroup = 1;		//Ok、Cancelなどのスクリーン、パーツの一番下にある背景を選択した際に実行するアニメーション
		/// <summary>
		/// The second animation group id.
		/// </summary>
		public const int UIAnimationGroup2 = 2;     //スクリーン、パーツの一番下にある背景以外のアニメーション
		/// <summary>
		/// The popup background fade and the popup contents animation both use 0.5 seconds.
		/// </summary>
		public const float PopupBgFadeSec = 0.5f;			//ポップアップの背景をフェードさせるアニメ秒数
		/// <summary>
		/// Seconds for animating the popup contents.
		/// </summary>
		public const float PopupContentsAnimSec = 0.5f;		//ポップアップの中身をアニメさせる秒数
		/// <summary>
		/// Seconds for the tutorial coach image tap effect.
		/// </summary>
		public const float TutorialCoachImageAnimSec = 0.25f;//チュートリアルコーチ画像のタップ演出秒数
		/// <summary>
		/// Opening timings in seconds.
		/// </summary>
		public const float OpenningWhiteBgAnimTime = 1.0f;	//オープニングの白背景アニメ秒数
		/// <summary>
		/// Seconds for the opening fade-in.
		/// </summary>
		public const float OpenningFadeAnimTime = 1.0f;		//オープニングのフェードインアニメ秒数
		/// <summary>
		/// Seconds of opening wait.
		/// </summary>
		public const float OpenningDelayTime = 0.3f;		//オープニングの待機時間
		/// <summary>
		/// Delay in seconds before the opening button effect.
		/// </summary>
		public const float OpenningWaitTime = 3f;			//オープニングのボタン演出遅延時間
		/// <summary>
		/// Title screen timings in seconds.
		/// </summary>
		public const float TitleWhiteBgAnimTime = 1.0f;		//タイトルの白背景アニメ秒数
		/// <summary>
		/// Delay in seconds before the title logo effect.
		/// </summary>
		public const float TitleLogoAnimDelayTime = 0.5f;	//タイトルロゴの演出遅延時間
		/// <summary>
		/// Seconds for the title logo animation.
		/// </summary>
		public const float TitleLogoAnimTime = 0.8f;		//タイトルロゴのアニメ秒数
		/// <summary>
		/// Seconds a press must last to count as a long tap.
		/// </summary>
		public const float LongTapThresholdSec = 0.5f;		//長押しと判定する秒数
		/// <summary>
		/// Seconds for the toggle animation.
		/// </summary>
		public const float ToggleAnimSec = 0.5f;			//トグルボタンのアニメ時間
		/// <summary>
		/// A 0.05 smoothing time for centring the carousel.
		/// </summary>
		public const float CarouselOnCenterSmoothTime = 0.05f;
		/// <summary>
		/// Seconds for the BGM crossfade.
		/// </summary>
		public const float SoundCrossFadeTime = 0.8f;			//BGMのクロスフェード秒数
		/// <summary>
		/// The mixer volume range runs from this maximum of 1 down to the minimum of 0 below.
		/// </summary>
		public const float MaxVolumeInMixer = 1.0f;		//マックス値定数.
		/// <summary>
		/// The minimum mixer volume.
		/// </summary>
		public const float MinVolumeInMixer = 0.0f;		//ミニマム値定数.
		/// <summary>
		/// Holds the loading fade time.
		/// </summary>
		public static class LoadingAnimation
		{
			/// <summary>
			/// Fade duration for the loading effect.
			/// </summary>
			public const float FadeDuration = 0.5f;		//ロード演出のフェードアウト時間
		}

		/// <summary>
		/// プレゼントの表示件数
		/// </summary>
		public const int PresentListPageLimit = 0;

		/// <summary>
		/// プレゼント履歴の表示件数
		/// </summary>
		public const int PresentHistoryListPageLimit = 0;

		/// <summary>
		/// Shared quest timings in seconds, plus one alpha.
		/// </summary>
		public static class QuestCommonAnimation
		{
			/// <summary>
			/// Time to draw a card.
			/// </summary>
			public const float CardDrawAnimTime = 0.5f;
			/// <summary>
			/// Time to draw a line.
			/// </summary>
			public const float LineDrawAnimTime = 0.4f;
			/// <summary>
			/// Fade duration for a section.
			/// </summary>
			public const float SectionFadeAnimDuration = 0.35f;
			/// <summary>
			/// Show duration for the cross point icon.
			/// </summary>
			public const float CrossPointIconShowDuration = 0.35f;
			/// <summary>
			/// Delta duration for the cross point icon.
			/// </summary>
			public const float CrossPointIconDeltaDuration = 0.17f;
			/// <summary>
			/// Both 0.5: a fade time and a final alpha, which are different kinds of value.
			/// </summary>
			public const float BlackCoverFadeDuration = 0.5f;
			/// <summary>
			/// Final alpha for the black cover.
			/// </summary>
			public const float BlackCoverFinalAlpha = 0.5f;
		}

		/// <summary>
		/// Timings and starting alpha for the trust icon.
		/// </summary>
		public static class QuestEjectedCardAnimation
		{
			/// <summary>
			/// Start alpha for the trust icon.
			/// </summary>
			public const float TrustIconStartAlpha = 0.3f;
			/// <summary>
			/// Fade duration for the trust icon.
			/// </summary>
			public const float TrustIconFadeDuration = 0.4f;
			/// <summary>
			/// Wait before the trust icon fades.
			/// </summary>
			public const float TrustIconFadeWaitDuration = 0.5f;
		}
		/// <summary>
		/// Quest result timings plus one pixel offset.
		/// </summary>
		public static class QuestResultAnimation
		{
			/// <summary>
			/// Move duration for the student status.
			/// </summary>
			public const float StudentStatusMoveDuration = 0.1f;
			/// <summary>
			/// Move delay for the student status.
			/// </summary>
			public const float StudentStatusMoveDelay = 2.5f;
			/// <summary>
			/// Wait before the exp info moves.
			/// </summary>
			public const float ExpInfoMoveWait = 0.5f;
			/// <summary>
			/// Move duration for the exp info.
			/// </summary>
			public const float ExpInfoMoveDuration = 0.1f;
			/// <summary>
			/// Move delay for the exp info.
			/// </summary>
			public const float ExpInfoMoveDelay = 0.4f;
			/// <summary>
			/// Blink duration for the exp info.
			/// </summary>
			public const float ExpInfoBlinkDuration = 1.0f;
			/// <summary>
			/// Fade-out duration for the exp info.
			/// </summary>
			public const float ExpInfoFadeOutDuration = 0.25f;
			/// <summary>
			/// Gauge duration for the exp info.
			/// </summary>
			public const float ExpInfoGaugeDuration = 0.25f;
			/// <summary>
			/// A 50-unit offset, not a time.
			/// </summary>
			public const float ExpInfoLevelIconMoveOffset = 50f;
		}

		/// <summary>
		/// Jingle timing for quest sections.
		/// </summary>
		public static class QuestSectionAnimation
		{
			/// <summary>
			/// Seconds until the jingle plays.
			/// </summary>
			public const float JinglePlayDelay = 1f;	// ジングルが再生されるまでの時間
			/// <summary>
			/// Tween duration for the jingle.
			/// </summary>
			public const float JingleTweenDuration = 2f;	// ジングルのトゥイーン時間.
		}

		/// <summary>
		/// Timings, scroll speed and offset for the cut-in.
		/// </summary>
		public static class QuestSpYokaiAtkCutinAnimation
		{
			/// <summary>
			/// Time taken by the fade.
			/// </summary>
			public const float FadeDuration = 0.15f;        // フェードに掛ける時間
			/// <summary>
			/// UV scroll speed.
			/// </summary>
			public const float UvScrollSpeed = 0.00025f;	// UVスクロールの速度
			/// <summary>
			/// Wait before hiding starts.
			/// </summary>
			public const float HideStartWait = 3f;			// 隠し始めるまでのウエイト
			/// <summary>
			/// Delay before sliding in.
			/// </summary>
			public const float SlideInDelay = 0.25f;        // スライドインするまでの時間
			/// <summary>
			/// Time taken by the slide-in.
			/// </summary>
			public const float SlideInDuration = 0.2f;      // スライドインに掛ける時間
			/// <summary>
			/// Offset of the start position.
			/// </summary>
			public const float SlideInOffset = 120f;		// スタート位置のオフセット
		}

		//ギルド.
		public static class GuildConst
		{
		    /// <summary>
		    /// The length limit and the line count limit for the board are separate numbers, 1000
		    /// and 100, so text can reach either limit first.
		    /// </summary>
		    public const int MaxBbsLength = 1000;
		    /// <summary>
		    /// Line count limit for the board.
		    /// </summary>
		    public const int MaxBbsLineCount = 100;
		    /// <summary>
		    /// The greeting has its own, smaller limits: 150 and 25.
		    /// </summary>
		    public const int MaxGreetLength = 150;
		    /// <summary>
		    /// Line count limit for the greeting.
		    /// </summary>
		    public const int MaxGreetLineCount = 25;
		}



        // ギルド
        public const string GuildNotJoinTopScreen = "Screen/Guild/GuildNotJoinTopScreen";
        /// <summary>
        /// Guild screens are under "Screen/Guild/", beside the screen for not having joined a
        /// guild.
        /// </summary>
        public const string GuildTopScreen = "Screen/Guild/GuildTopScreen";
        /// <summary>
        /// Screen path for the guild member list.
        /// </summary>
        public const string GuildMemberListScreen = "Screen/Guild/GuildMemberListScreen";
        /// <summary>
        /// Screen path for checking applicants.
        /// </summary>
        public const string GuildCheckApplicantsScreen = "Screen/Guild/GuildCheckApplicantsScreen";
        /// <summary>
        /// Screen path for a guild user.
        /// </summary>
        public const string GuildUserScreen = "Screen/Guild/GuildUserScreen";

        /// <summary>
        /// The plain and framed guild info parts are separate prefabs.
        /// </summary>
        public const string GuildInfoParts = "Parts/Guild/GuildInfoParts";
        /// <summary>
        /// Path for the framed guild info part.
        /// </summary>
        public const string GuildInfoWithFrameParts = "Parts/Guild/GuildInfoWithFrameParts";
        /// <summary>
        /// The three search parts (ID, recommended and condition) share the
        /// "Parts/Guild/Guild...SearchParts" pattern.
        /// </summary>
        public const string GuildIdSearchParts = "Parts/Guild/GuildIdSearchParts";
        /// <summary>
        /// Path for the recommended search part.
        /// </summary>
        public const string GuildRecommendSearchParts = "Parts/Guild/GuildRecommendSearchParts";
        /// <summary>
        /// Path for the condition search part.
        /// </summary>
        public const string GuildConditionSearchParts = "Parts/Guild/GuildConditionSearchParts";
        /// <summary>
        /// Path for the guild search results list part.
        /// </summary>
        public const string GuildsResultListParts = "Parts/Guild/GuildsResultListParts";
        /// <summary>
        /// Stored in the guild folder although its name has no "Guild" prefix.
        /// </summary>
        public const string BackableContentParts = "Parts/Guild/BackableContentParts";

        /// <summary>
        /// Path for the member carousel part.
        /// </summary>
        public const string GuildMemberCarouselParts = "Parts/Guild/GuildMemberCarouselParts";
        /// <summary>
        /// Path for the member list part.
        /// </summary>
        public const string GuildMemberListParts = "Parts/Guild/GuildMemberListParts";
        /// <summary>
        /// Chat and greeting lists each have separate prefabs for the user's own entries ("My") and
        /// for others' entries ("Other").
        /// </summary>
        public const string ChatOtherListParts = "Parts/Guild/ChatOtherListParts";
        /// <summary>
        /// Path for the user's own chat list part.
        /// </summary>
        public const string ChatMyListParts = "Parts/Guild/ChatMyListParts";
        /// <summary>
        /// Path for the user's own greeting list part.
        /// </summary>
        public const string GreetMyListParts = "Parts/Guild/GreetMyListParts";
        /// <summary>
        /// Path for others' greeting list part.
        /// </summary>
        public const string GreetOtherListParts = "Parts/Guild/GreetOtherListParts";
        /// <summary>
        /// Path for the applicant info part.
        /// </summary>
        public const string ApplicantInfoParts = "Parts/Guild/ApplicantInfoParts";
        /// <summary>
        /// Path for the block user list part.
        /// </summary>
        public const string BlockUserListParts = "Parts/Guild/BlockUserListParts";

        // ログインボーナス
        public const string LoginBonusParts = "Parts/LoginBonus/LoginBonusParts";

        // ヘルプ
        public const string HelpListParts = "Parts/Help/HelpListParts";
        /// <summary>
        /// Help list and help list cell paths in "Parts/Help/".
        /// </summary>
        public const string HelpListCellParts = "Parts/Help/HelpListCellParts";

        // お知らせ
        public const string NotificationListParts = "Parts/Notification/NotificationListParts";
        /// <summary>
        /// Notification list, cell and description paths share "Parts/Notification/".
        /// </summary>
        public const string NotificationListCellParts = "Parts/Notification/NotificationListCellParts";
        /// <summary>
        /// Path for the notification description part.
        /// </summary>
        public const string NotificationDescriptionParts = "Parts/Notification/NotificationDescriptionParts";

        // サポート
        public const string SupportScreen = "Screen/SupportScreen";
        /// <summary>
        /// Support parts are under "Parts/Support/"; this tutorial part is separate from
        /// EasyTutorialParts in "Parts/Tutorial/".
        /// </summary>
        public const string InquiryAttentionParts = "Parts/Support/InquiryAttentionParts";
        /// <summary>
        /// Path for the support tutorial part.
        /// </summary>
        public const string SupportEasyTutorialParts = "Parts/Support/SupportEasyTutorialParts";
        /// <summary>
        /// Path for the support tutorial button part.
        /// </summary>
        public const string SupportEasyTutorialButtonParts = "Parts/Support/SupportEasyTutorialButtonParts";

        // スタンプ
        public const string StampListParts = "Parts/Stamp/StampListParts";
        /// <summary>
        /// The stamp list, simple list and single stamp paths share "Parts/Stamp/".
        /// </summary>
        public const string StampSimpleListParts = "Parts/Stamp/StampSimpleListParts";
        /// <summary>
        /// Path for a single stamp part.
        /// </summary>
        public const string StampParts = "Parts/Stamp/StampParts";

        // ミッション
        public const string MissionListParts = "Parts/Mission/MissionListParts";
        /// <summary>
        /// Mission list and single mission paths in "Parts/Mission/".
        /// </summary>
        public const string MissionParts = "Parts/Mission/MissionParts";

        // デバイス連携.
        public const string DeviceLinkScreen = "Screen/DeviceLinkScreen";
        /// <summary>
        /// The device link screens are directly under "Screen/"; the create code info part is under
        /// "Parts/DeviceLink/".
        /// </summary>
        public const string DeviceLinkCodeShowScreen = "Screen/DeviceLinkCodeShowScreen";
        /// <summary>
        /// Path for the create code info part.
        /// </summary>
        public const string DeviceLinkCreateCodeInfoParts = "Parts/DeviceLink/DeviceLinkCreateCodeInfoParts";
	}
}

/*
 * Static access to the cached user state in DataStore and to the master tables. Most getters read
 * the profile, status or item data directly, while stamina, level progress and point balances are
 * worked out on each read. Methods that change server state send a request and, in its response
 * callback, write submitted or returned values back into DataStore before calling the caller's
 * callback. The dryrun methods compute the expected outcome locally, and the stamina dryrun uses
 * the same GetStaminaRepairInfo calculation as the real repair.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// User関係のデータモデル用クラス.
    /// </summary>
    public static class UserDM
    {
        /// <summary>
        /// プレイヤー名(本物のユーザー名)
        /// </summary>
        /// <value>The name.</value>
        public static string Name
        {
            get {
                return DataStore.Instance.UserData.Profile.Name;
            }
        }

        /// <summary>
        /// プレイヤー名(アカウントのユーザー名)
        /// </summary>
        /// <value>The name.</value>
        public static string NameAfterAt
        {
            get {
                return DataStore.Instance.UserData.Profile.NameAfterAt;
            }
        }

        /// <summary>
        /// コメント
        /// </summary>
        /// <value>The message.</value>
        public static string Message
        {
            get {
                return DataStore.Instance.UserData.Profile.Message;
            }
        }

        /// <summary>
        /// タグ
        /// </summary>
        /// <value>The tag.</value>
        public static TagVO Tag
        {
            get {
                // A null TagItemMId means no tag is set. Otherwise the tag item must be present in
                // the cached item data, because it is read through the indexer without a check,
                // and this tag is reported as not new.
                if (DataStore.Instance.UserData.Profile.TagItemMId == null) {
                    return null;
                }
                var m = ItemMaster.Get(DataStore.Instance.UserData.Profile.TagItemMId.Value);
                var item = DataStore.Instance.ItemData.Items[DataStore.Instance.UserData.Profile.TagItemMId.Value];
                return new TagVO(false, m, item.Amount);
            }
        }

        /// <summary>
        /// 新しいタグが存在するか
        /// </summary>
        /// <value><c>true</c> if a new tag exists.</value>
        public static bool ExistNewTag
        {
            get {
                // True when at least one owned tag item was created after the last tag read time,
                // by the rule in GetTags.
                var userProfile = UserDM.GetTags();
                return userProfile.Any(t => t.IsNew);
            }
        }

        /// <summary>
        /// ストーリー名(姓)
        /// </summary>
        /// <value>The name.</value>
        public static string FirstName
        {
            get {
                return DataStore.Instance.UserData.Profile.StoryFirstName;
            }
        }

        /// <summary>
        /// ストーリー名(名)
        /// </summary>
        /// <value>The name.</value>
        public static string LastName
        {
            get {
                return DataStore.Instance.UserData.Profile.StoryLastName;
            }
        }

        /// <summary>
        /// お気に入りキャラクター
        /// </summary>
        /// <value>The favorite character.</value>
        public static CharacterProfileVO FavoriteCharacter
        {
            get {
                // A new CharacterProfileVO is built on every read from the stored favorite
                // character id.
                var cpVO = new CharacterProfileVO(DataStore.Instance.UserData.Profile.FavoriteCharacterMId);
                return cpVO;
            }
        }

        /// <summary>
        /// スタミナ回復の最大値
        /// </summary>
        /// <value>The max stamina.</value>
        public static int MaxStamina {
            // Requires a UserLevelMaster row for the current level, since its Stamina field is
            // read directly.
            get { return UserLevelMaster.Get(Level).Stamina; }
        }

        /// <summary>
        /// 現在のスタミナ
        /// </summary>
        /// <value>The stamina.</value>
        public static int Stamina {
            get {
                UserStatus status = DataStore.Instance.UserData.Status;
                // Counts whole repair intervals since the last server stamina update, one point
                // each. The outer Max keeps stored stamina that is already above the cap: stored
                // 120, cap 100 and 5 intervals give min(125, 120) = 120, while stored 40 and cap
                // 100 give min(45, 100) = 45.
                long diff = (Clock.Now () - status.StaminaUpdatedAt) / AppParameter.StaminaRepairTime;
                return (int)Mathf.Min (
                    status.Stamina + diff,
                    Mathf.Max (MaxStamina, status.Stamina)
                );
            }
        }

        /// <summary>
        /// 次回スタミナが回復する時間（※最大値に達しているときは 0）
        /// </summary>
        /// <value>The stamina.</value>
        public static long NextRepaireStaminaAt {
            get {
                // At or above the cap this returns 0. Otherwise it returns the time left in the
                // current interval, in Clock.Now units: with an interval of 300 and 420 elapsed,
                // 420 % 300 = 120, so 180 remains.
                if (Stamina >= MaxStamina) {
                    return 0;
                }
                
                UserStatus status = DataStore.Instance.UserData.Status;
                return AppParameter.StaminaRepairTime - (Clock.Now () - status.StaminaUpdatedAt) % AppParameter.StaminaRepairTime;
            }
        }
        
        /// <summary>
        /// 現在のレベル
        /// </summary>
        /// <value>The level.</value>
        public static int Level {
            get {
                return DataStore.Instance.UserData.Status.Level;
            }
        }

        /// <summary>
        /// 現在の経験値
        /// </summary>
        /// <value>The level exp.</value>
        public static int LevelExp {
            get {
                // At max level both this and NextLevelExp return 1, so their ratio reads 1.
                // Otherwise it subtracts the exp threshold of the current level from the total exp
                // stored in the status.
                if (IsLevelMax) {
                    return 1;
                }
                return DataStore.Instance.UserData.Status.LevelExp - UserLevelMaster.Get(Level).Exp;
            }
        }

        public static int NextLevelExp {
            get {
                if (IsLevelMax) {
                    return 1;
                }
                // Gives the exp span of the current level: thresholds of 100 at level 5 and 250 at
                // level 6 give 150, and a total of 180 gives LevelExp 80 of that 150.
                return UserLevelMaster.Get(Level + 1).Exp - UserLevelMaster.Get(Level).Exp;
            }
        }

        public static bool IsLevelMax {
            get {
                // Max level is detected by the absence of a master row for the next level, so it
                // follows whatever rows UserLevelMaster holds.
                return UserLevelMaster.Get(Level + 1) == null;
            }
        }

        /// <summary>
        /// 現在の所持マネー総数.
        /// </summary>
        /// <value>The money.</value>
        public static int Money{
            get {
                // Sums paid and free money. The stamina and card-limit checks compare costs
                // against this total.
                return PurchasedMoney + FreeMoney;
            }
        }

        /// <summary>
        /// 現在の所持有償マネー総数.
        /// </summary>
        /// <value>The paied money.</value>
        public static int PurchasedMoney{
            get {
                UserStatus status = DataStore.Instance.UserData.Status;
                return status.GoogleMoney;
            }
        }

        /// <summary>
        /// 現在の所持無償マネー総数.
        /// </summary>
        /// <value>The free money.</value>
        public static int FreeMoney{
            get {
                return DataStore.Instance.UserData.Status.FreeMoney;
            }
        }

        /// <summary>
        /// 現在の所持コイン総数.
        /// </summary>
        /// <value>The coin.</value>
        public static int Coin{
            get {
                return DataStore.Instance.UserData.Status.Coin;
            }
        }

        /// <summary>
        /// おにポイント総数.
        /// </summary>
        /// <value>The enishi point.</value>
        public static int EnishiPoint{
            get {
                // Takes the first item master of the OniPoint type and then the owned item with
                // that master id, giving 0 when nothing is owned. The master lookup has to find a
                // row, because its Id is read without a null check.
                var enishiPointMaster = ItemMaster.GetList (string.Format ("WHERE item_type={0}", (int)ItemType.OniPoint)).FirstOrDefault ();
                var point = DataStore.Instance.ItemData.Items.Values
                        .Where (i => i.ItemMId == enishiPointMaster.Id)
                        .Select (i => new ItemVO (enishiPointMaster, i.Amount))
                        .FirstOrDefault ();

                return point == null ? 0 : point.Amount;
            }
        }

        /// <summary>
        /// ガチャポイント総数.
        /// </summary>
        /// <value>The gacha point.</value>
        public static int GachaPoint{
            get {
                // Uses the same lookup as EnishiPoint, for the GachaPoint item type.
                var gachaPointMaster = ItemMaster.GetList (string.Format ("WHERE item_type={0}", (int)ItemType.GachaPoint)).FirstOrDefault ();
                var point = DataStore.Instance.ItemData.Items.Values
                        .Where (i => i.ItemMId == gachaPointMaster.Id)
                        .Select (i => new ItemVO (gachaPointMaster, i.Amount))
                        .FirstOrDefault ();

                return point == null ? 0 : point.Amount;
            }
        }

        /// <summary>
        /// GVGポイント総数.
        /// </summary>
        /// <value>The gvg point.</value>
        public static int GvgPoint{
            get {
                // Uses the same lookup as EnishiPoint, for the GVGPoint item type.
                var gvgPointMaster = ItemMaster.GetList (string.Format ("WHERE item_type={0}", (int)ItemType.GVGPoint)).FirstOrDefault ();
                var point = DataStore.Instance.ItemData.Items.Values
                        .Where (i => i.ItemMId == gvgPointMaster.Id)
                        .Select (i => new ItemVO (gvgPointMaster, i.Amount))
                        .FirstOrDefault ();

                return point == null ? 0 : point.Amount;
            }
        }

        /// <summary>
        /// 自分のデッキの最大コスト
        /// </summary>
        /// <value>The max cost.</value>
        public static int MaxCost
        {
            get {
                return UserLevelMaster.Get (Level).Cost;
            }
        }


        /// <summary>
        /// キャラクタポーズ1
        /// </summary>
        /// <value>The character pose1.</value>
        public static CharacterPoseVO CharacterPose1 {
            get {
                // An empty home slot gives null. Otherwise this returns the DefaultDefault pose
                // row of the character in slot 1.
                if (Character1MId == null) {
                    return null;
                }
                return new CharacterPoseVO(CharacterPoseMaster.Get(Character1MId.Value, CharacterPoseType.DefaultDefault));
            }
        }

        /// <summary>
        /// キャラクタ1
        /// </summary>
        /// <value>The character1 m identifier.</value>
        public static int? Character1MId {
            get {
                return DataStore.Instance.UserData.Profile.HomeCharacterMId1;
            }
        }

        /// <summary>
        /// キャラクタポーズ2
        /// </summary>
        /// <value>The character pose2.</value>
        public static CharacterPoseVO CharacterPose2 {
            get {
                // Handles slot 2 the same way as slot 1.
                if (Character2MId == null) {
                    return null;
                }
                return new CharacterPoseVO(CharacterPoseMaster.Get(Character2MId.Value, CharacterPoseType.DefaultDefault));
            }
        }

        /// <summary>
        /// キャラクタ2
        /// </summary>
        /// <value>The character2 m identifier.</value>
        public static int? Character2MId {
            get {
                return DataStore.Instance.UserData.Profile.HomeCharacterMId2;
            }
        }

        /// <summary>
        /// Reads through Background, so an unknown background type throws here too.
        /// </summary>
        public static string BackgroundPath {
            get {
                return Background.AssetPath;
            }
        }

        /// <summary>
        /// 背景情報
        /// </summary>
        public static BackgroundVO Background {
            get {
                var p = DataStore.Instance.UserData.Profile;
                // BackgroundMId is looked up in a different master table for each BackgroundType.
                // Normal reads BackgroundMaster, Event goes through BackgroundEventMaster and
                // BackgroundEventVO.Create, and any other value throws.
                switch (p.BackgroundType) {
                case BackgroundType.Normal:
                    return new BackgroundVO(BackgroundMaster.Get(p.BackgroundMId));
                case BackgroundType.Event:
                    return BackgroundEventVO.Create(BackgroundEventMaster.Get(p.BackgroundMId));
                default:
                    throw new Exception("Invalid BackgroundType !! >> " + p.BackgroundType);
                }
            }
        }

        /// <summary>
        /// 固定アイコンのキャラクタータイプ
        /// </summary>
        /// <value>The type of the profile character.</value>
        public static CharacterType ProfileCharacterType{
            get {
                return DataStore.Instance.UserData.Profile.ProfileCharacterType;
            }
        }

        /// <summary>
        /// 固定アイコンの画像ID
        /// </summary>
        /// <value>The icon Card M identifier.</value>
        public static int ProfileCardMId{
            get {
                return DataStore.Instance.UserData.Profile.ProfileCardMId;
            }
        }

        /// <summary>
        /// A name part that is null or only whitespace is replaced with the current stored story
        /// name. Other inputs are returned untrimmed, so ("  ", "B") returns (FirstName, "B").
        /// </summary>
        public static Tuple<string, string> UpdateStroyNameDryrun (string storyFirstName, string storyLastName) {
            if (storyFirstName == null || string.IsNullOrEmpty (storyFirstName.Trim ())) {
                storyFirstName = FirstName;
            }

            if (storyLastName == null || string.IsNullOrEmpty (storyLastName.Trim ())) {
                storyLastName = LastName;
            }

            return Tuple<string, string>.Get (storyFirstName, storyLastName);
        }

        public static void Update (
            string nameAfterAt, string message,
            int? tagItemMId,
            string storyFirstName, string storyLastName,
            int favoriteCharacterMId,
            int? homeCharacter1MId,
            int? homeCharacter2MId,
            BackgroundType backgroundType,
            int backgroundMId,
            Action callback,
            Action<UserInputType> ngWordErrorCallback) {

            // Unlike the dryrun, an empty name throws here instead of being filled in. A name made
            // only of whitespace passes this check.
            if (string.IsNullOrEmpty (storyLastName) || string.IsNullOrEmpty(storyFirstName)) { throw new Exception ("Input story name."); }

            //  NGワードチェック
            var inputTypes = new [] {
                UserInputType.UserNameAfterAt,
                UserInputType.Message,
                UserInputType.LastName,
                UserInputType.FirstName,
            };
            // Validate returns indexes into this array, which line up by position with inputTypes.
            // Each flagged index ORs in its input flag, so indexes 1 and 3 give Message |
            // FirstName. Reordering either array breaks the mapping.
            var result = NgWordDM.Validate (new [] { nameAfterAt, message, storyLastName, storyFirstName });
            var ngWordErrorType = (UserInputType)0;
            result.ForEach (i => ngWordErrorType |= inputTypes [i]);
            
            // Any NG word stops the update before a request is sent. Only the error callback runs,
            // with every offending field combined into one value.
            if (ngWordErrorType != 0) {
                ngWordErrorCallback.SafeInvoke (ngWordErrorType);
                return;
            }



            // The real name and the profile icon fields are sent unchanged from their cached
            // values along with the edited fields.
            var profile = new UserProfile (
                Name, nameAfterAt, message, tagItemMId,
                storyFirstName, storyLastName,
                favoriteCharacterMId,
                homeCharacter1MId, homeCharacter2MId,
                backgroundType, backgroundMId,
				ProfileCharacterType, ProfileCardMId);
            var request = new UserUpdateProfileRequest (profile);
			
			ProductServerConnection.ApiCall<UserUpdateProfileRequest, UserUpdateProfileResponse> (request, (obj) => {
                // MEMO ミッション情報が変わってるかもしれないので更新しておく
                DataStore.Instance.MissionData.Update (obj.UpdatedMissionStatistics);

                // The cache takes the submitted arguments rather than response data, and only once
                // the server call returns. The callback is invoked without a null check, so
                // callers must pass one.
                var p = DataStore.Instance.UserData.Profile;
                p.NameAfterAt = nameAfterAt;
                p.Message = message;
                p.TagItemMId = tagItemMId;
                p.StoryFirstName = storyFirstName;
                p.StoryLastName = storyLastName;
                p.FavoriteCharacterMId = favoriteCharacterMId;
                p.HomeCharacterMId1 = homeCharacter1MId;
                p.HomeCharacterMId2 = homeCharacter2MId;
                p.BackgroundType = backgroundType;
                p.BackgroundMId = backgroundMId;
                callback ();
            });
        }

        public static void UpdateProfileIcon (
			CharacterType characterType,
			int cardMId,
			Action callback) {
			
			// When neither icon field would change, the callback runs at once and no request is
			// sent.
			if (ProfileCharacterType == characterType && ProfileCardMId == cardMId) {
				if (callback != null) {
					callback ();
				}
				return;
			}
			
			var request = new UserUpdateIconRequest (characterType, cardMId);
			
			// On response, the mission statistics are refreshed and the cached icon fields take
			// the submitted values.
			ProductServerConnection.ApiCall<UserUpdateIconRequest, UserUpdateIconResponse> (request, (obj) => {
				// MEMO ミッション情報が変わってるかもしれないので更新しておく
				DataStore.Instance.MissionData.Update (obj.UpdatedMissionStatistics);
				
				var p = DataStore.Instance.UserData.Profile;
				p.ProfileCharacterType = characterType;
				p.ProfileCardMId = cardMId;
				callback.SafeInvoke();
			});
		}
        /// <summary>
        /// タグリストを取得
        /// </summary>
        /// <returns>タグリスト</returns>
        public static List<TagVO> GetTags () {
            var items = DataStore.Instance.ItemData.Items;
            var userData = DataStore.Instance.UserData;
            // Lists every profile tag item master ordered by target_value, owned or not. Unowned
            // tags get amount 0 and are never new. An owned tag is new when its item was created
            // after the user's TagLastReadAt.
            var tags = ItemMaster.GetList (string.Format ("WHERE item_type = {0} ORDER BY target_value", (int)ItemType.UserProfilePattern))
                .Select (m => {
                    var amount = 0;
                    var isNew = false;
                    if (items.ContainsKey (m.Id)) {
                        amount = items [m.Id].Amount;
                        isNew = userData.TagLastReadAt < items [m.Id].CreatedAt;
                    }
                    return new TagVO (isNew, m, amount);
                }).ToList ();
            return tags;
        }

        /// <summary>
        /// UserProfile 編集画面でタグ一覧画面を開き、任意の操作の判定により、タグ取得確認を行う
        /// 既読であることを通知するリクエスト処理を行う
        /// (各画面でNew! マークを消す用)
        /// </summary>
        /// <param name="callback">実行完了後のコールバック</param>
        public static void ReadTag (Action callback) {
            var request = new UserReadTagRequest ();

            ProductServerConnection.ApiCall<UserReadTagRequest, UserReadTagResponse>(request, (response) => {

                // Saving the server's read time as TagLastReadAt clears the new flag in GetTags
                // for items created before that time.
                DataStore.Instance.UserData.UpdateTagLastReadAt (response.LastReadAt);
                callback.SafeInvoke ();

            });
        }

        /// <summary>
        /// Copies whatever CharacterDM.GetCharacters returns into a new list.
        /// </summary>
        public static List<CharacterVO> GetHomeCharacters () {
            return CharacterDM.GetCharacters ().ToList ();
        }

        /// <summary>
        /// 背景一覧を返す.
        /// </summary>
        /// <returns>The backgrounds.</returns>
        public static IEnumerable<BackgroundVO> GetBackgrounds () {
            // Builds one WHERE clause. Backgrounds without a character are always included, and
            // each non-yokai character adds an OR branch for its backgrounds whose care level and
            // story index requirements are absent or already met.
            string query = "WHERE character_m_id is NULL";
            var careInfo = DataStore.Instance.CharacterData.CareInfos;
            var careLvInfos = StudentCareLvMaster.GetList ("ORDER BY lv DESC");
            foreach (var characterM in CharacterMaster.GetList (string.Format ("WHERE character_type != {0}", (int)CharacterType.Yokai))) {
                var careLv = 1;
                if (careInfo.ContainsKey (characterM.Id)) {
                    // Care levels are ordered by lv descending, so the first row whose Point
                    // threshold fits the character's points is the highest level reached.
                    // Thresholds lv3:200, lv2:100 and lv1:0 with 150 points give level 2.
                    // Characters without care info stay at level 1.
                    careLv = careLvInfos.FirstOrDefault (m => {
                        return m.Point <= careInfo [characterM.Id].Point;
                    }).Lv;
                }
                query += string.Format (" OR (character_m_id = {0} AND (require_care_lv IS NULL OR require_care_lv <= {1})" +
                    "AND (require_story_index IS NULL OR require_story_index <= {2}))",
                    characterM.Id,
                    careLv,
                    StoryDM.GetLatestReadCharacterEpisodeIndex (characterM.Id));
            }

            query += " ORDER BY id";

            // The master query runs here, but the VOs are created lazily each time the result is
            // enumerated.
            var backgrounds = BackgroundMaster.GetList (query).Select (m => {
                return new BackgroundVO (m);
            });

            return backgrounds;
        }

        public static IEnumerable<BackgroundEventVO> GetGainedEventBackgrounds () {
            // Keeps only event backgrounds for which Create returned an object that reports
            // gained. Filtering is deferred until the caller enumerates the result.
            return BackgroundEventMaster.GetList (null)
                .Select (BackgroundEventVO.Create)
                .Where (vo => vo != null && vo.IsGained);
        }


        /// <summary>
        /// スタミナ回復リストを取得する.
        /// </summary>
        /// <returns>The repair stamina list.</returns>
        /// <param name="type">使用するアイテムのタイプ.</param>
        public static List<RepairStaminaProductVO> GetRepairStaminaProductList (RepairStaminaType type) {
            // Money offers a single product with a fixed cost and item id 0. Item repair offers
            // one product per AddStamina item master, ordered by effect_value, and each consumes
            // the same configured item amount.
            if (type == RepairStaminaType.Money) {
                return new List<RepairStaminaProductVO>{
                    new RepairStaminaProductVO(RepairStaminaType.Money, AppParameter.RepairStaminaMoneyConsumeAmount, 0)
                };
            }

            var masterList = ItemMaster.GetList (string.Format ("WHERE item_type = {0} ORDER BY effect_value", (int)ItemType.AddStamina));
            return masterList.Select (i => new RepairStaminaProductVO(RepairStaminaType.Item, AppParameter.RepairStaminaItemConsumeAmount, i.Id)).ToList ();
        }

        /// <summary>
        /// スタミナ回復可能かどうかのdryrun.
        /// </summary>
        /// <returns>The stamina dryrun.</returns>
        /// <param name="vo">Vo.</param>
        public static RepairStaminaResultVO RepairStaminaDryrun (RepairStaminaProductVO vo) {
            // Status flags accumulate, so AlreadyMaxStamina and any flag from GetStaminaRepairInfo
            // can both be set, and Ok is used only when none are. The predicted after value is
            // current stamina plus the repair amount, with no cap applied.
            var status = (RepairStaminaResultStatus)0;
            if (Stamina >= MaxStamina) {
                status |= RepairStaminaResultStatus.AlreadyMaxStamina;
            }

            var repair = GetStaminaRepairInfo (vo);
            var repairValue = repair.A;
            status |= repair.B;

            if (status == 0) {
                status = RepairStaminaResultStatus.Ok;
            }

            return new RepairStaminaResultVO(status, Stamina, Stamina + repairValue);
        }

        /// <summary>
        /// スタミナを回復する.
        /// </summary>
        public static void RepairStamina (RepairStaminaProductVO vo, Action<RepairStaminaResultVO> callback) {
            // When the server answers with the AlreadyMaxStamina error, this handler reports that
            // status with the current stamina as both the before and after values.
            Action<UserRepairStaminaResponse> onAlreadyMaxStamina = (_) => {
                callback.SafeInvoke (new RepairStaminaResultVO (RepairStaminaResultStatus.AlreadyMaxStamina, Stamina, Stamina));
            };

            var request = new UserRepairStaminaRequest (vo.Type, vo.ConsumeAmount, vo.ItemMId);

			ProductServerConnection.ApiCall<UserRepairStaminaRequest, UserRepairStaminaResponse> (request, (obj) => {
                DataStore.Instance.UserData.Update (obj.UpdatedUserStatus);
                if (obj.UpdatedItem != null) {
                    DataStore.Instance.ItemData.Update (obj.UpdatedItem);
                }

                // The after value adds the repair amount to the server's before value. That amount
                // is computed locally after the cache update, so it uses the refreshed MaxStamina.
                callback.SafeInvoke (new RepairStaminaResultVO(
                    obj.Status, obj.BeforeStamina, obj.BeforeStamina + GetStaminaRepairInfo(vo).A));
			}, new Dictionary<ApplicationError, Action<UserRepairStaminaResponse>> {
				{ ApplicationError.AlreadyMaxStamina, onAlreadyMaxStamina }
			});
        }

        /// <summary>
        /// すでに選択した回復アイテムで回復できるスタミナ量と、回復可能な状態の状態であるかを取得する.
        /// </summary>
        /// <returns>Tuple<スタミナ回復量, 回復可能リストから弾かれる原因> </returns>
        static Tuple<int, RepairStaminaResultStatus> GetStaminaRepairInfo (RepairStaminaProductVO vo) {
            var repairValue = 0;
            var status = (RepairStaminaResultStatus)0;

            // Money restores a full MaxStamina. An item restores EffectValue percent of it with
            // integer truncation, so a cap of 95 and an effect of 50 give 47. When ItemDM has no
            // such item, a fallback ItemVO keeps the amount check running. Any other type leaves
            // both the amount and the status at 0.
            switch (vo.Type) {
            case RepairStaminaType.Money:
                repairValue = MaxStamina;

                if (vo.ConsumeAmount > Money) {
                    status |= RepairStaminaResultStatus.NotEnough;
                }
                break;
            case RepairStaminaType.Item:
                var itemVo = ItemDM.GetItem (vo.ItemMId) ?? new ItemVO(vo.ItemMId, 0);

                repairValue = MaxStamina * itemVo.EffectValue / 100;

                if (vo.ConsumeAmount > itemVo.Amount) {
                    status |= RepairStaminaResultStatus.NotEnough;
                }
                break;
            }

            return Tuple<int, RepairStaminaResultStatus>.Get (repairValue, status);
        }

        /// <summary>
        /// 拡張するのに必要な費用.
        /// </summary>
        /// <returns>The card limit expand product.</returns>
        public static CardLimitExpandProductVO GetCardLimitExpandProduct () {
            return new CardLimitExpandProductVO ();
        }

        /// <summary>
        /// dryrun
        /// </summary>
        /// <returns>The card limit expand dryrun.</returns>
        public static CardLimitExpandResultVO CardLimitExpandDryrun (bool isStudent, CardLimitExpandProductVO vo) {
            var status = (CardLimitExpandResultStatus)0;
            // The new limit comes from the number of expansions bought so far, not from the
            // current limit. A default of 50, 2 prior expansions and 10 per expansion give 50 + 3
            // × 10 = 80. Too little money and reaching MaxCardLimit are separate flags, and Ok is
            // set only when neither holds.
            var beforeLimitByCount = isStudent ? DataStore.Instance.UserData.Status.StudentCardLimitByCount : DataStore.Instance.UserData.Status.YokaiCardLimitByCount;

            if (vo.ConsumeAmount > Money) {
                status |= CardLimitExpandResultStatus.NotEnough;
            }

            var before = isStudent ? CardDM.MyStudentCardLimit : CardDM.MyYokaiCardLimit;
            if (before >= AppParameter.MaxCardLimit) {
                status |= CardLimitExpandResultStatus.AlreadyMaxCardLimit;
            }

            if (status == 0) {
                status = CardLimitExpandResultStatus.Ok;
            }
            var afterCardLimit = AppParameter.DefaultCardLimit + (beforeLimitByCount + 1) * vo.AddCardLimit; 

            return new CardLimitExpandResultVO (status, before, afterCardLimit);
        }

        /// <summary>
        /// 拡張する.
        /// </summary>
        /// <returns>The card limit expand.</returns>
        /// <param name="isStudent">If set to <c>true</c> is student.</param>
        public static void CardLimitExpand (bool isStudent, Action<CardLimitExpandResultVO> callback) {
            var request = new UserCardLimitExpandRequest (isStudent);
            // The before limit is rebuilt from the response's BeforeCardLimit count using
            // AppParameter.AddCardLimit. The after limit is read from CardDM once the cached
            // status has been updated.
            ProductServerConnection.ApiCall<UserCardLimitExpandRequest, UserCardLimitExpandResponse> (request, obj => {
                DataStore.Instance.UserData.Update (obj.UpdatedUserStatus);
                if (callback != null) {
                    callback.Invoke (new CardLimitExpandResultVO(obj.Status, AppParameter.DefaultCardLimit + (obj.BeforeCardLimit * AppParameter.AddCardLimit), isStudent ? CardDM.MyStudentCardLimit : CardDM.MyYokaiCardLimit));
                }
            });
        }

        /// <summary>
        /// 現在のリソースの数を取得する
        /// </summary>
        /// <returns>現在のリソースの数</returns>
        /// <param name="resType">リソースのタイプ</param>
        public static int GetResourceAmount(ResourceType resType) {
            // Resource types not listed here give 0 rather than an error.
            switch (resType) {
            case ResourceType.Money:
                return UserDM.Money;
            case ResourceType.GachaPoint:
                return UserDM.GachaPoint;
            case ResourceType.EnishiPoint:
                return UserDM.EnishiPoint;
            case ResourceType.GvgPoint:
                return UserDM.GvgPoint;
            default:
                return 0;
            }
        }
    }
}

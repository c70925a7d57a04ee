///--------------------------------------------------------------
/// 自動生成ファイルの為編集禁止
///--------------------------------------------------------------

using System;

namespace Product.DM
{
	// 申請状態
	public enum ApprovalStatus
 	{
		/// <summary>
		/// None is 0, so an unset status means no application rather than waiting.
		/// </summary>
		None = 0,     // 無ステータス
		Waiting = 1,     // 申請待ち
		Approval = 2,     // 承認済み
	}

	public enum BackgroundType
 	{
		/// <summary>
		/// No member is 0, so default(BackgroundType) matches neither name.
		/// </summary>
		Normal = 1,
		Event = 2,
	}

	public enum BannerTransitionType
 	{
		/// <summary>
		/// None is 0, so an unset transition type means no transition.
		/// </summary>
		None = 0,     // 遷移なし
		GachaTop = 1,     // ガチャTOP
		QuestSelectTop = 2,     // クエスト選択TOP
		ChallengeQuestSelectTop = 3,     // チャレンジクエスト選択TOP
		EventQuestSelectTop = 4,     // イベントクエスト選択TOP
		DormitoryTop = 5,     // 寮TOP
		UnitTop = 6,     // ユニットTOP
		StoryTop = 7,     // ストーリーTOP
		ShopTop = 8,     // ショップTOP
		SupportTop = 9,     // サポート(FAQ)TOP
	}

	public enum BattleBuffType
 	{
		/// <summary>
		/// Hp through Barrier line up with IBattleUnit stats; Provocation and Hide have no matching
		/// IBattleUnit property.
		/// </summary>
		Hp = 1,     // SPUP:体力
		Offense = 2,     // SPUP:攻撃
		Defence = 3,     // SPUP:防御
		CriticalPower = 4,     // SPUP:クリパ
		CriticalRate = 5,     // SPUP:クリティカル率
		Barrier = 6,     // SPUP:状態異常無効
		Provocation = 7,     // SPUP:挑発
		Hide = 8,     // SPUP:隠密
	}

	public enum BattleCommandResultType
 	{
		PreStudentAttack = 1,     // 生徒先制攻撃 実行者＝generatorId、対象者＝String[]
		StudentAttack = 2,     // 生徒攻撃 実行者＝generatorId、対象者＝String[]
		StudentUseSkill = 3,     // 生徒スキル発動 実行者＝generatorId、対象者＝String[]
		StudentDead = 4,     // 生徒戦闘不能 対象者＝String
		StudentBuffEnd = 5,     // 生徒バフ終了 対象者＝String
		EnemyAttack = 6,     // 敵攻撃 実行者＝generatorId、対象者＝String[]
		EnemyRepair = 7,     // 敵回復 実行者＝generatorId、対象者＝String[]
		EnemyOffenseBuff = 8,     // 敵攻撃バフ 実行者＝generatorId、対象者＝String[]
		EnemyOffenseDebuff = 9,     // 敵攻撃デバフ 実行者＝generatorId、対象者＝String[]
		EnemyDefenseBuff = 10,     // 敵防御バフ 実行者＝generatorId、対象者＝String[]
		EnemyDefenseDebuff = 11,     // 敵防御デバフ 実行者＝generatorId、対象者＝String[]
		EnemyDead = 12,     // 敵撃破 対象者＝String[]
		EnemyBuffEnd = 13,     // 敵バフ終了 対象者＝String
		JetStreamAttack = 14,     // 属性攻撃
		RepairSp = 15,     // SP回復
		Luck = 16,
		PreYokaiSkill = 17,     // 妖怪スキル発動(先制) 実行者＝generatorId 、対象者＝String
		YokaiSkill = 18,     // 妖怪スキル発動 実行者＝generatorId 、対象者＝String
		Resurrection = 19,     // 復活 対象者＝String
		WaveEnd = 20,
		BattleEnd = 21,
		Annihilated = 22,     // 敗北
		AddCrossPoint = 23,     // クロスポイント加算
		AddIntimacy = 24,     // 親密度上昇
	}

	public enum BattleCommandType
 	{
		/// <summary>
		/// Shares names with BattleCommandResultType but not numbers, e.g. Resurrection is 3 here
		/// and 19 there.
		/// </summary>
		Attack = 1,     //通常攻撃
		Skill = 2,     //スキル発動
		Resurrection = 3,     //復活行動
	}

	public enum BattleYokaiAttackType
 	{
		Power = 1,     // 物理攻撃
		Skill = 2,     // スキル発動
		Luck = 3,     // 幸運
	}

	// カードフィルタ
	[Flags]
	public enum CardFilterType
 	{
		/// <summary>
		/// Bits combine, e.g. Rare1 | Rare5 | Evolution = 49; None (0) means no filter bit is set.
		/// </summary>
		None = 0,
		Rare1 = 1,
		Rare2 = 2,
		Rare3 = 4,
		Rare4 = 8,
		Rare5 = 16,
		Evolution = 32,
		OnlyLv1 = 64,
		OnlySkillLv1 = 128,
	}

	// 倉庫拡張の結果ステータス
	[Flags]
	public enum CardLimitExpandResultStatus
 	{
		/// <summary>
		/// Ok is bit 1, not 0, so it can be set together with failure bits; test each bit with
		/// &amp;, e.g. NotEnough | AlreadyMaxCardLimit = 6.
		/// </summary>
		Ok = 1,
		NotEnough = 2,
		AlreadyMaxCardLimit = 4,
	}

	public enum CardListRequestType
 	{
		/// <summary>
		/// Student entries 0–5 and yokai entries 6–11 follow the same order, so each yokai value is
		/// the student value plus 6, e.g. StudentSell 5 and YokaiSell 11. StudentList is 0 and so
		/// the default.
		/// </summary>
		StudentList = 0,     // 生徒カード一覧
		StudentDeck = 1,     // 生徒編成
		StudentStrengthen = 2,     // 生徒強化
		StudentLimitBreak = 3,     // 生徒限界突破
		StudentEvolution = 4,     // 生徒進化
		StudentSell = 5,     // 生徒売却
		YokaiList = 6,     // 妖怪カード一覧
		YokaiDeck = 7,     // 妖怪編成
		YokaiStrengthen = 8,     // 妖怪強化
		YokaiLimitBreak = 9,     // 妖怪限界突破
		YokaiEvolution = 10,     // 妖怪進化
		YokaiSell = 11,     // 妖怪売却
	}

	public enum CardSortType
 	{
		CreatedAt = 1,     // 取得日時
		Hp = 2,     // HP
		Offense = 3,     // 攻撃
		Defence = 4,     // 防御
		Rare = 5,     // レア度
		Cost = 6,     // コスト
		Lv = 7,     // Lv
		LimitBreak = 8,     // 限界突破
		Intimacy = 9,     // 親密度
		CharacterId = 10,     // キャラクターID
	}

	// キャラクター所属
	public enum CharacterBelongType
 	{
		None = 0,
		/// <summary>
		/// The hundreds digit separates the 1xx school belongings from Teacher at 2xx.
		/// </summary>
		JuniorHighSchool = 101,
		HighSchool = 102,
		College = 103,
		Teacher = 201,
	}

	// キャラクター表情タイプ
	public enum CharacterExpressionType
 	{
		/// <summary>
		/// Normal is 0, so an unset expression reads as Normal.
		/// </summary>
		Normal = 0,
		Angry = 1,
		Damage = 2,
		Happy = 3,
		NormalAura = 4,
		AngryAura = 5,
	}

	public enum CharacterPoseType
 	{
		/// <summary>
		/// The hundreds digit is the base pose (1 Default, 2 Special1); the last two digits pick
		/// the expression 01–20 in the same order in both blocks, e.g. 203 = Special1Angry.
		/// </summary>
		DefaultDefault = 101,
		DefaultLaugh = 102,
		DefaultAngry = 103,
		DefaultSad = 104,
		DefaultJoy = 105,
		DefaultSurprise = 106,
		DefaultDumbfounded = 107,
		DefaultExpressionless = 108,
		DefaultFaint = 109,
		DefaultSuffer = 110,
		DefaultSpecial1 = 111,
		DefaultSpecial2 = 112,
		DefaultSpecial3 = 113,
		DefaultSpecial4 = 114,
		DefaultSpecial5 = 115,
		DefaultSpecial6 = 116,
		DefaultSpecial7 = 117,
		DefaultSpecial8 = 118,
		DefaultSpecial9 = 119,
		DefaultSpecial10 = 120,
		Special1Default = 201,
		Special1Laugh = 202,
		Special1Angry = 203,
		Special1Sad = 204,
		Special1Joy = 205,
		Special1Surprise = 206,
		Special1Dumbfounded = 207,
		Special1Expressionless = 208,
		Special1Faint = 209,
		Special1Suffer = 210,
		Special1Special1 = 211,
		Special1Special2 = 212,
		Special1Special3 = 213,
		Special1Special4 = 214,
		Special1Special5 = 215,
		Special1Special6 = 216,
		Special1Special7 = 217,
		Special1Special8 = 218,
		Special1Special9 = 219,
		Special1Special10 = 220,
	}

	public enum CharacterType
 	{
		Student = 1,     // 生徒
		Yokai = 2,     // 妖怪
		Other = 3,     // その他
		Guide = Other,     // 案内役 (ストーリー章を持たない)
	}

	public enum ChatRoomType
 	{
		Guild = 1,     // ギルド
	}

	// 補填ステータス
	public enum CompensationStatus
 	{
		/// <summary>
		/// NotYet is 0, the default; Disabled sits apart at 9, outside the 0–2 progression.
		/// </summary>
		NotYet = 0,
		Processing = 1,
		Finished = 2,
		Disabled = 9,
	}

	public enum ConnectError
 	{
		None = 0,     // エラーなし
		/// <summary>
		/// Two blocks: 1000xx for Connection and TimeOut, 1001xx from Fatal onward. Fatal (100100)
		/// shares its number with ApplicationError.InvalidUser.
		/// </summary>
		Connection = 100000,     // 接続エラー
		TimeOut = 100001,     // 時間切れ
		Fatal = 100100,     // アプリケーションエラー
		SessionExpired = 100101,     // セッション切れ
		Maintenance = 100102,     // メンテ中
		MasterVersion = 100103,     // マスタバージョン相違
		FileBroken = 100104,     // ファイル壊れてる
		ForceUpdate = 100105,     // バージョン相違
		DiskFull = 100106,     // ストレージ容量なし
	}

	// ポイントキャンペーンタイプ
	public enum DormitoryPointCampaignType
 	{
		Care = 1,     // お世話
		Gift = 2,     // プレゼント
		Pat = 3,     // なでる
	}

	// かんたんチュートリアルタイプ
	public enum EasyTutorialType
 	{
		/// <summary>
		/// The hundreds digit groups screens: 1 battle, 2 dormitory, 3 gacha, 4 strengthen, 5
		/// guild, 9 home.
		/// </summary>
		BattleQuestStart = 101,     // Easyクエスト開始画面
		BattleQuestCommand = 102,     // 戦闘コマンド画面
		BattleQuestResult = 103,     // 戦闘リザルト画面
		DormitoryTop = 201,     // 寮TOP
		DormitoryStudentTop = 202,     // 生徒TOP
		DormitoryStudentRoom = 203,     // 生徒部屋
		DormitoryStudentCare = 204,     // 寮の生徒お世話
		DormitoryStudentInfo = 205,     // 寮の生徒Info
		DormitoryStudentGift = 206,     // 寮の生徒ギフト
		DormitoryYokaiTop = 207,     // 妖怪TOP
		Gacha = 301,     // ガチャ
		Strengthen = 401,     // 強化
		GuildNotJoin = 501,     // ギルド(未参加)
		GuildJoin = 502,     // ギルド(参加済み)
		Home = 901,     // ホーム
	}

	public enum EnemyActCategory
 	{
		Attack = 1,     // 攻撃
		Repair = 2,     // 回復
		OffenseBuff = 3,     // 攻撃バフ
		DefenceBuff = 4,     // 防御バフ
	}

	public enum EnemyActRequirementType
 	{
		None = 0,
		HpIsDecreasing = 1,
	}

	public enum EnemyActScope
 	{
		Single = 1,     // 単体
		All = 2,     // 全体
	}

	// イベント種別
	public enum EventKind
 	{
		ItemCollect = 1,     // アイテム収集
		GvgPoint = 100,     // ギルド対抗戦
	}

	// イベント報酬種別
	public enum EventRewardType
 	{
		Item = 1,     // アイテム
		Background = 2,     // 背景
		Voice = 3,     // CV
		Story = 4,     // ストーリー
		Stamp = 5,     // スタンプ
	}

	/// <summary>
	/// Ok is bit 1 alongside the failure bits, e.g. NotEnoughCoin | NotEnoughItem = 6 reports two
	/// shortages at once.
	/// </summary>
	[Flags]
	public enum EvolutionStatusType
 	{
		Ok = 1,
		NotEnoughCoin = 2,
		NotEnoughItem = 4,
		NotEnoughLv = 8,
		AlreadyEvolution = 16,
	}

	// ギルドムード
	public enum GuildMoodType
 	{
		None = 0,     // 未設定
		HighLogin = 1,     // ログイン多め
		LowLogin = 2,     // ログイン少なめ
		Chatty = 3,     // 発言多め
		Quiet = 4,     // 発言少なめ
		LivelyNight = 5,     // 夜活発
		LivelyDaytime = 6,     // 昼活発
		Earnest = 7,     // 真面目
		Relax = 8,     // まったり
		Friendly = 9,     // 仲良
	}

	// ギルド検索ソート種別
	public enum GuildSearchSortType
 	{
		/// <summary>
		/// Each odd value and the next even one are the two directions of one key, e.g. 5 and 6 for
		/// member count.
		/// </summary>
		Newly = 1,     // 設立順
		Oldly = 2,     // 設立順
		RankAvgAsc = 3,     // 平均ランク順
		RankAvgDesc = 4,     // 平均ランク順
		MemberCountAsc = 5,     // 人数順
		MemberCountDesc = 6,     // 人数順
	}

	public enum HomeBannerConditionType
 	{
		None = 0,     // なし
		FromAccountCreatedAt = 1,     // ユーザ作成からの経過時間
	}

	public enum InformationType
 	{
		UserSetting = 1,     // ユーザ設定
		Gacha = 2,     // ガチャ
		Dormitory = 3,     // 寮
		QuestSelect = 4,     // クエスト選択
		CharaQuestSelect = 5,     // キャラクタークエスト選択
		EventQuestSelect = 6,     // イベントクエスト選択
		QuestDeckSelect = 7,     // クエストデッキ選択
		Quest = 8,     // クエスト
		Guild = 9,     // ギルド
		Deck = 10,     // デッキ編成
		Album = 11,     // アルバム
		Mission = 12,     // ミッション
	}

	public enum ItemHistoryReason
 	{
		/// <summary>
		/// The hundreds place groups the source (1xx quest, 3xx story, 9xx strengthening). In 9xx,
		/// student entries 910–914 and yokai entries 920–924 share their order at an offset of 10,
		/// e.g. EvolveStudent 914 and EvolveYokai 924.
		/// </summary>
		Quest = 100,     // クエスト報酬
		ChallengeQuest = 101,     // チャレンジクエスト報酬
		QuestFirstClear = 102,     // クエスト初回クリア報酬
		UserLvUp = 200,
		MainStory = 300,     // メインストーリー
		CharacterStory = 301,     // キャラクターストーリー
		EventStory = 302,     // イベントストーリー
		LetterStory = 303,     // レターストーリー
		Mission = 400,     // ミッション報酬
		Compensation = 500,     // データ補填付与
		Dormitory = 600,     // 寮お世話他
		DormitoryCareLvUp = 601,     // 寮お世話Lv up
		SellStudentCard = 700,     // 生徒売却
		SellYokaiCard = 701,     // 妖怪売却
		Startup = 800,     // 新規登録
		StrengthenStudentByStudent = 910,     // 生徒で生徒を強化
		StrengthenStudentByItem = 911,     // アイテムで生徒を強化
		StrengthenStudentSkill = 912,     // 生徒のスキル強化
		LimitBreak = 913,     // 限界突破
		EvolveStudent = 914,     // 生徒の進化
		StrengthenYokaiToYokai = 920,     // 妖怪で妖怪を強化
		StrengthenYokaiToItem = 921,     // アイテムで妖怪を強化
		StrengthenYokaiSkill = 922,     // 妖怪のスキル強化
		LimitBreakYokai = 923,     // 妖怪の限界突破
		EvolveYokai = 924,     // 妖怪の進化
		Gacha = 1000,
		ShopItem = 1100,
		RepairStamina = 1200,     // スタミナ回復
		LoginBonus = 1300,     // ログインボーナス報酬付与
		TutorialClear = 1400,     // チュートリアル報酬付与
		GuildLoginBonus = 1500,
		QuestEventItemCollect = 7000,     // 期間中クエストイベントでアイテム収集
		Debug = 99999,     // デバック
	}

	/// <summary>
	/// Ok is bit 1 and can appear with failure bits such as OutOfTerm (16), so check bits with
	/// &amp;.
	/// </summary>
	[Flags]
	public enum ItemProductResultType
 	{
		Ok = 1,
		NotEnough = 2,
		AlreadyMaxItemAmount = 4,
		AlreadyBuyLimit = 8,
		OutOfTerm = 16,
	}

	public enum ItemType
 	{
		/// <summary>
		/// Types 1–6 (student) and 7–12 (yokai) follow the same order, so the yokai value is the
		/// student value plus 6, e.g. EvolveStudent 2 and EvolveYokai 8. Story items start at 101.
		/// </summary>
		StrengthenStudent = 1,     // 生徒強化素材
		EvolveStudent = 2,     // 生徒進化素材
		StrengthenStudentQuestSkill = 3,     // 生徒スキル強化素材(クエスト用)
		StrengthenStudentQuestAllSkill = 4,     // 生徒スキル強化素材(クエスト用 ALL)
		StrengthenStudentGvgSkill = 5,     // 生徒スキル強化素材(ギルド対抗戦用)
		StrengthenStudentGvgAllSkill = 6,     // 生徒スキル強化素材(ギルド対抗戦用 ALL)
		StrengthenYokai = 7,     // 妖怪強化素材
		EvolveYokai = 8,     // 妖怪進化素材
		StrengthenYokaiQuestSkill = 9,     // 妖怪スキル強化素材(クエスト用)
		StrengthenYokaiQuestAllSkill = 10,     // 妖怪スキル強化素材(クエスト用 ALL)
		StrengthenYokaiGvgSkill = 11,     // 妖怪スキル強化素材(ギルド対抗戦用)
		StrengthenYokaiGvgAllSkill = 12,     // 妖怪スキル強化素材(ギルド対抗戦用 ALL)
		GiftCommon = 13,     // ギフト(普通)
		GiftExclusive = 14,     // ギフト(限定)
		ChallengeTicket = 15,     // チャレンジチケット
		GachaTicket = 16,     // ガチャチケット
		RepairStamina = 17,     // スタミナ回復(使用数の増え方別のものは使用しない。クライアント処理の為)
		GachaPoint = 18,     // ガチャポイント
		StudentCard = 19,     // 生徒カード
		YokaiCard = 20,     // 妖怪カード
		Money = 21,     // 魔法石
		Coin = 22,     // コイン
		CareStudentTicket = 23,     // 生徒お世話初期化券
		EnishiPoint = 24,     // えんしポイント
		GvgPoint = 25,     // ギルド対抗戦ポイント
		CareYokaiTicket = 26,     // 妖怪お世話初期化券
		Tag = 27,     // シールタグ
		CollectItemCount = 101,     // ストーリー進捗アイテム
		UnlockStory = 102,     // ストーリー閲覧アイテム
		UnlockStamp = 103,     // スタンプ解放アイテム
		// 別名 (呼び出し側の名前)
		AddStamina = RepairStamina,     // スタミナ回復
		OniPoint = EnishiPoint,     // えんしポイント
		GVGPoint = GvgPoint,     // ギルド対抗戦ポイント
		UserProfilePattern = Tag,     // シールタグ
		StudentExp = StrengthenStudent,     // 生徒強化素材
		StudentSkillLevel = StrengthenStudentQuestSkill,     // 生徒スキル強化素材
		YokaiExp = StrengthenYokai,     // 妖怪強化素材
		YokaiSkillLevel = StrengthenYokaiQuestSkill,     // 妖怪スキル強化素材
		StudentHpUp = 28,     // 生徒HP強化素材
		StudentAttackUp = 29,     // 生徒攻撃力強化素材
		StudentDefenseUp = 30,     // 生徒防御力強化素材
		YokaiHpUp = 31,     // 妖怪HP強化素材
		YokaiAttackUp = 32,     // 妖怪攻撃力強化素材
		YokaiDefenseUp = 33,     // 妖怪防御力強化素材
	}

	/// <summary>
	/// Bits 16 and 32 are unused here; IncludeSkillLv1Over is 64, the same bit as in
	/// StrengthenResultStatusType.
	/// </summary>
	[Flags]
	public enum LimitBreakResultStatusType
 	{
		Ok = 1,
		NotEnoughCoin = 2,
		AlreadyMaxLimitBreak = 4,
		BecomeMaxLimitBreak = 8,
		IncludeSkillLv1Over = 64,
	}

	public enum LoadErrorStatus
 	{
		/// <summary>
		/// FileBroken is 0, so an unset LoadErrorStatus reads as FileBroken, not Unknown.
		/// </summary>
		FileBroken = 0,     // ファイル壊れてる
		DiskFull = 1,     // ストレージ容量なし
		Unknown = 2,     // 原因不明
	}

	public enum MissionCategoryType
 	{
		Normal = 1,
		Beginner = 2,
		Daily = 3,
		Character = 4,
	}

	public enum MissionType
 	{
		/// <summary>
		/// The hundreds digit groups the mission area (1 story, 2 dormitory, 3 unit, 4 gacha, 5
		/// quest, 6 user settings, 8 user progress); AllBeginner and AllDaily sit apart at 1000xx.
		/// </summary>
		StoryMainRead = 100,     // メインストーリーを◯話まで読む
		StoryCharacterReadTotal = 102,     // キャラクターストーリー総進捗を◯話まで読む
		StoryCharacterRead = 103,     // キャラクター◯のキャラクターストーリー進捗を◯話まで読む
		DormitoryCareStudentCountTotal = 201,     // 生徒のお世話を◯回行う
		DormitoryCareYokaiCountTotal = 202,     // 妖怪のお世話を◯回行う
		DormitoryGiftCountTotal = 203,     // プレゼントを◯個用意する
		DormitoryPatCountTotal = 204,
		DormitoryCareLv = 206,     // 寮お世話でLv◯にする
		DormitoryCareCount = 207,     // キャラ◯の寮お世話を◯回行う
		DormitoryGiftCount = 209,     // キャラ◯の寮お世話でプレゼントを◯個与える
		DormitoryPatCount = 210,
		UnitStrengthenCount = 301,     // インスタンス[0]を◯回強化する
		UnitDeckUpdate = 302,     // キャラ◯を編成に◯回セットする
		UnitEvolveCount = 303,     // キャラ◯を進化させる
		UnitLimitBreakCount = 304,     // キャラ◯を限界突破させる
		UnitMaxIntimacy = 306,     // キャラ◯の親密度をMAXにする
		UnitStudentSkillMaxLvCount = 307,
		UnitYokaiSkillMaxLvCount = 308,
		GachaTicketExecCount = 401,     // 購入ガチャ◯を◯回引く
		GachaPointExecCount = 402,     // ガチャポイント◯を◯回引く
		QuestStageRankAllWin = 501,     // クエスト◯を全難易度でS勝利する
		QuestWinCount = 502,     // クエスト系統[1]のクエスト進捗を◯話まで勝利する
		QuestStageWinCount = 505,     // クエスト◯を◯回勝利する
		QuestCharacterWinCountTotal = 508,     // キャラクター総出撃で指定クエストを◯回勝利する
		QuestCombinationWinCount = 509,     // デッキに◯を含めて、クエスト◯を◯回勝利する
		UserSetIcon = 601,     // ユーザアイコンを設定する
		UserSetFavorite = 602,     // 推しキャラクターを設定する
		UserSetHome = 603,     // ユーザホームを設定する
		UserSetBackground = 604,     // ユーザ背景を設定する
		UserGenerateDeviceLinkCode = 701,
		UserLv = 801,     // ユーザLvを◯にする
		UserLoginCount = 803,     // 通算ログイン◯日を達成する
		UserBackground = 804,     // 背景◯を取得する
		UserCollectCard = 805,     // キャラクター◯のカードを取得する
		UserCollectCardTotal = 806,     // カードを◯枚取得する
		AllBeginner = 100001,
		AllDaily = 100002,
	}

	public enum MoneyHistoryReason
 	{
		/// <summary>
		/// Numbered apart from ItemHistoryReason: the same reason has a different value, e.g. Quest
		/// is 1 here and 100 there, so a cast between them does not map reasons.
		/// </summary>
		Quest = 1,     // クエスト
		UserLvUp = 2,
		MainStory = 3,     // メインストーリー
		Mission = 4,     // ミッション報酬
		Compensation = 5,     // データ補填付与
		ShopMoney = 6,
		CharacterStory = 7,     // キャラクターストーリー
		Gacha = 8,     // ガチャ
		RepairStamina = 9,     // スタミナ回復
		CardLimitExpand = 10,     // 倉庫上限拡張
		ShopItem = 11,     // アイテム購入(同じ値を設定すると取得で例外が発生するので消した値を使用しないで下さい)
		TutorialClear = 12,     // チュートリアル
		LoginBonus = 13,     // ログインボーナス報酬付与
		QuestEventItemCollect = 14,     // クエストイベント
		QuestFirstClear = 15,     // クエスト初回クリア報酬
		EventStory = 16,     // イベントストーリー
		LetterStory = 17, // レターストーリー
		Debug = 999,    // デバック
	}

	public enum NotificationType
 	{
		None = 0,
		Important = 1,     // 重要なお知らせ
		Event = 2,     // イベントのお知らせ
		Update = 3,     // アップデートのお知らせ
	}

	// パラメータタイプ
	public enum ParamType
 	{
		/// <summary>
		/// Str is 0, so an unset parameter type reads as a string.
		/// </summary>
		Str = 0,
		Int = 1,
	}

	public enum PatVoicePointType
 	{
		First = 1,     // 1 度目の頭 なでる操作に使用
		Middle = 2,     // 2,3 度目 なでる操作に使用
		Last = 3,     // 4度目の頭
	}

	public enum Platform
 	{
		/// <summary>
		/// All (99) and Osx (100) lie outside the 1–2 device range.
		/// </summary>
		Ios = 1,     // ios
		Android = 2,     // android
		All = 99,     // 共通
		Osx = 100,     // 使わない
	}

	[Flags]
	public enum PurchaseResultType
 	{
		/// <summary>
		/// Unlike the other result enums, OK is 0, so success means no bit set. Test with == OK,
		/// since HasFlag(OK) is true for every value.
		/// </summary>
		OK = 0,
		PurchaseLimit = 1,
		PossessionLimit = 2,
		OutOfTerm = 4,
		AlreadyBuyLimit = 8,
	}

	public enum QuestCategory
 	{
		Strengthen = 1,     // 強化クエスト(日継続)
		Challenge = 2,     // チャレンジクエスト(週1継続)
		Ap = 3,     // AP回復クエスト(一定期間継続)
		ItemCollectEvent = 4,     // アイテムを収集して報酬を貰えるクエスト
		Tutorial = 9,     // チュートリアル
	}

	public enum QuestDifficulty
 	{
		/// <summary>
		/// The values run 1–35 without gaps and HighHardN equals N + 5, e.g. HighHard30 = 35, so
		/// numeric order matches declaration order.
		/// </summary>
		Easy = 1,     // EASY
		HighEasy = 2,     // HIGH EASY
		Normal = 3,     // NORMAL
		HighNormal = 4,     // HIGH NORMAL
		Hard = 5,     // HARD
		HighHard1 = 6,     // HIGH HARD 1
		HighHard2 = 7,     // HIGH HARD 2
		HighHard3 = 8,     // HIGH HARD 3
		HighHard4 = 9,     // HIGH HARD 4
		HighHard5 = 10,     // HIGH HARD 5
		HighHard6 = 11,     // HIGH HARD 6
		HighHard7 = 12,     // HIGH HARD 7
		HighHard8 = 13,     // HIGH HARD 8
		HighHard9 = 14,     // HIGH HARD 9
		HighHard10 = 15,     // HIGH HARD 10
		HighHard11 = 16,     // HIGH HARD 11
		HighHard12 = 17,     // HIGH HARD 12
		HighHard13 = 18,     // HIGH HARD 13
		HighHard14 = 19,     // HIGH HARD 14
		HighHard15 = 20,     // HIGH HARD 15
		HighHard16 = 21,     // HIGH HARD 16
		HighHard17 = 22,     // HIGH HARD 17
		HighHard18 = 23,     // HIGH HARD 18
		HighHard19 = 24,     // HIGH HARD 19
		HighHard20 = 25,     // HIGH HARD 20
		HighHard21 = 26,     // HIGH HARD 21
		HighHard22 = 27,     // HIGH HARD 22
		HighHard23 = 28,     // HIGH HARD 23
		HighHard24 = 29,     // HIGH HARD 24
		HighHard25 = 30,     // HIGH HARD 25
		HighHard26 = 31,     // HIGH HARD 26
		HighHard27 = 32,     // HIGH HARD 27
		HighHard28 = 33,     // HIGH HARD 28
		HighHard29 = 34,     // HIGH HARD 29
		HighHard30 = 35,     // HIGH HARD 30
	}

	public enum QuestProgress
 	{
		/// <summary>
		/// Lock is 0, the default; the values rise from Lock to Clear.
		/// </summary>
		Lock = 0,     // ロック中
		New = 1,     // 挑戦可能
		Playing = 2,     // 進行中
		Clear = 3,     // クリア済
	}

	public enum QuestSkillEffectResultType
 	{
		/// <summary>
		/// Matches QuestSkillEffectType only for 1–4; from 5 on the debuff entries shift the
		/// values, e.g. DefenceBuff is 6 here and 5 there.
		/// </summary>
		Attack = 1,     // 攻撃
		RepairHp = 2,     // HP回復
		RepairSp = 3,     // SP回復
		OffenseBuff = 4,     // 攻撃力上昇
		OffenseDebuff = 5,     // 攻撃力低下
		DefenceBuff = 6,     // 防御力上昇
		DefenceDebuff = 7,     // 防御力低下
		CriticalPowerBuff = 8,     // クリティカルパワー上昇
		CriticalPowerDebuff = 9,     // クリティカルパワー低下
		CriticalRateBuff = 10,     //クリティカル率上昇
		CriticalRateDebuff = 11,     //クリティカル率低下
		Barrier = 12,     // 状態異常無効
		Provocation = 13,     // 挑発状態
		Hide = 14,     // 隠密状態
	}

	public enum QuestSkillEffectScope
 	{
		None = 0,
		Single = 1,     // 単体
		All = 2,     // 全体
	}

	public enum QuestSkillEffectTarget
 	{
		None = 0,
		Student = 1,     // 自分
		Enemy = 2,     // 敵
	}

	public enum QuestSkillEffectType
 	{
		None = 0,
		Attack = 1,     // 攻撃
		RepairHp = 2,     // HP回復
		RepairSp = 3,     // SP回復
		OffenseBuff = 4,     // 攻撃力
		DefenceBuff = 5,     // 防御力上昇
		CriticalPowerBuff = 6,     // クリティカルパワー
		CriticalRateBuff = 7,     // クリティカル率
		Barrier = 8,     // 状態異常無効
		Provocation = 9,     // 挑発状態
		Hide = 10,     // 隠密状態
	}

	// スタミナ回復の結果ステータス
	[Flags]
	public enum RepairStaminaResultStatus
 	{
		/// <summary>
		/// Ok is bit 1 and may be combined with the failure bits 2 and 4.
		/// </summary>
		Ok = 1,
		NotEnough = 2,
		AlreadyMaxStamina = 4,
	}

	// スタミナ回復種別
	public enum RepairStaminaType
 	{
		Money = 1,
		Item = 2,
	}

	// 所持リソース種別
	public enum ResourceType
 	{
		Money = 1,
		GachaPoint = 2,     // ガチャポイント
		CopperBookmark = 3,     // 銅しおり
		SilverBookmark = 4,     // 銀しおり
		GoldBookmark = 5,     // 金しおり
		EnishiPoint = 6,     // えんしポイント
		RainbowBookmark = 7,     // 虹しおり
		GvgPoint = 8,     // ギルド対抗戦ポイント
		Event1Bookmark = 9,     // イベント1しおり
		Event2Bookmark = 10,     // イベント2しおり
		Event3Bookmark = 11,     // イベント3しおり
	}

	// 売却確定ステータス
	[Flags]
	public enum SellCardStatusType
 	{
		Ok = 1,
		MaxSelectCountOver = 2,
		IncludeHighRare = 4,
	}

	// セールタイプ
	public enum ShopSaleType
 	{
		BeginnerSale = 1,     // 初心者用のセール
	}

	// スタンプ種別
	public enum StampType
 	{
		None = 0,     // なし
		Normal = 1,     // 通常
		Event = 2,     // イベント
	}

	public enum StoryActionType
 	{
		/// <summary>
		/// The hundreds place groups actions: 0–6 core, 1xx fade and slide, 2xx movement, 3xx
		/// items, 4xx screen effects, 5xx letters. PlayBgm is 0, so an unset action reads as
		/// PlayBgm.
		/// </summary>
		PlayBgm = 0,
		StopBgm = 1,
		PlaySe = 2,
		ShowBg = 3,
		Serif = 4,
		CharaActive = 5,
		Branch = 6,
		FadeIn = 101,
		FadeOut = 102,
		SlideIn = 103,
		SlideOut = 104,
		Slide = 105,
		SlideFadeIn = 106,
		SlideFadeOut = 107,
		YoketsuSlideIn = 108,
		YoketsuSlideOut = 109,
		Search = 201,
		Jump = 202,
		YoketsuIn = 203,
		YoketsuOut = 204,
		ChangePose = 205,
		ShowItem = 301,
		HideItem = 302,
		Flash = 401,
		Shake = 402,
		ShowLetter = 501,
		HideLetter = 502,
	}

	/// <summary>
	/// Seven bits; a result can mix Ok with notices, e.g. Ok | BecomeMaxLv = 17.
	/// </summary>
	[Flags]
	public enum StrengthenResultStatusType
 	{
		Ok = 1,
		NotEnoughCoin = 2,
		AlreadyMaxLv = 4,
		IncludeHighRare = 8,
		BecomeMaxLv = 16,
		MaxSelectCountOver = 32,
		IncludeSkillLv1Over = 64,
	}

	public enum StrengthenResultSuccessType
 	{
		Success = 1,     // 成功
		GreatSuccess = 2,     // 痛恨の一撃
		UltimateSuccess = 3,     // 猛烈な粘り
	}

	[Flags]
	public enum StrengthenSkillResultStatusType
 	{
		Ok = 1,
		NotEnoughCoin = 2,
		AlreadyMaxLv = 4,
	}

	public enum TermsType
 	{
		TermsOfUse = 1,     // 利用規約
		Privacy = 2,     // プライバシー
		Payment = 3,     // 課金
		Trade = 4,     // 特定商取引法
		RandomItem = 5,     // ランダムアイテム提供割合に関する表示
		License = 6,     // ライセンス
	}

	[Flags]
	public enum UserInputType
 	{
		None = 0,
		/// <summary>
		/// Each input kind is one bit, so several can be checked together, e.g. GuildName |
		/// GuildIntroduction = 192.
		/// </summary>
		UserName = 1,
		UserNameAfterAt = 2,
		FirstName = 4,
		LastName = 8,
		Message = 16,
		DeckName = 32,
		GuildName = 64,
		GuildIntroduction = 128,
		GuildBbs = 256,
		Greet = 512,
		GuildChat = 1024,
	}

	public enum VoiceType
 	{
		/// <summary>
		/// The hundreds place groups the screen: 2xx quest, 3xx strengthen and evolution, 8xx and
		/// 9xx dormitory.
		/// </summary>
		Title = 1,
		HomeLeft = 2,
		DeckEdit = 100,
		QuestStart = 200,
		QuestYoketsu = 201,
		QuestAttack = 202,
		QuestSkill = 203,
		QuestYokaiSkill = 204,
		QuestDamage = 205,
		QuestDead = 206,
		QuestClear = 207,
		QuestFail = 208,
		QuestContinue = 209,
		QuestAcceptedDebuff = 210,
		QuestResultRankUp = 211,
		StrengthenLevelUp = 300,
		Evolution = 310,
		Gacha = 400,
		Reward = 500,
		Gvg = 600,
		DormitoryCareInit = 800,
		DormitoryGiftInit = 801,
		DormitoryInfoInit = 802,
		DormitoryLeft = 803,
		DormitoryCare1 = 910,
		DormitoryCare2 = 911,
		DormitoryCare3 = 912,
		DormitoryGift = 920,
		DormitoryEnter = 921,
	}
}

/*
 * Holds the state of one quest battle for the view and turns a battle value object into display
 * info, localized texts and asset paths for preloading. Each turn, InitializeSelectYokai fills a
 * map from living formation members to empty yokai slots, SelectYokai and TryUnselect change it,
 * and Attack or UseSkill sends the command through BattleQuestDM. The command callback replaces
 * the battle object and stores the command results, and TurnEnd clears both the selection and the
 * results. The start, fail and rank-up voices are chosen once in the constructor, so the paths
 * that GetVoicePaths returns for preloading are the ones later played.
 */
using System.Collections.Generic;
using System;
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
	/// <summary>
	/// レイド画面のModelクラス
	/// </summary>
	public class QuestModel : EasyTutorialModel
	{
		/// <summary>
		/// Current battle state; UseSkill, Attack and Resurrection replace it with the object their
		/// callback receives, so every property reads the latest state.
		/// </summary>
		private BattleVO vo;

		/// <summary>
		/// Results of the last command in this turn; set by the command callbacks and reset to null
		/// by TurnEnd.
		/// </summary>
		private List<BattleCommandResultVO> currentResults;

		/// <summary>
		/// Selection map for the turn: each living formation member maps to its chosen yokai card,
		/// or to null while none has been chosen.
		/// </summary>
		private Dictionary<StudentCardInfo, YokaiCardInfo> selected;

		/// <summary>
		/// Tutorial hints read while the account is still in the tutorial; kept only in memory,
		/// created on first use and never passed to the base class.
		/// </summary>
		private IList<EasyTutorialType> readEasyTutorialForTutorial;

		/// <summary>
		/// 現在のウェーブ
		/// </summary>
		public int CurrentWave
		{
			// Turns the zero-based index into a one-based number, so index 0 shows as wave 1.
			get { return vo.CurrentWaveIndex + 1; }
		}

		/// <summary>
		/// 現在ターン
		/// </summary>
		public int CurrentTurn
		{
			get { return vo.CurrentTurn; }
		}

		/// <summary>
		/// 何ウェーブ進んだか
		/// </summary>
		public int WaveMove
		{
			get { return vo.CurrentWaveIndex; }
		}

		/// <summary>
		/// 獲得したクロス
		/// </summary>
		public int CrossPoint
		{
			get { return vo.CrossPoint; }
		}

		/// <summary>
		/// メインキャラ一覧の取得
		/// </summary>
		public IEnumerable<StudentCardInfo> MainStudents
		{
			// Dead members map to null instead of being filtered out, so the sequence keeps one
			// entry per formation slot and a slot's position stays stable.
			get { return vo.Formation.Select(s => s != null && s.IsDead ? null : StudentCardInfo.Create(s)); }
		}

		/// <summary>
		/// エネミー一覧の取得
		/// </summary>
		public IEnumerable<EnemyInfo> CurrentWaveEnemy
		{
			get { return vo.CurrentWave.Enemies.Where(e => e != null).Select(EnemyInfo.Create); }
		}

		/// <summary>
		/// 参加キャラ一覧
		/// </summary>
		public IEnumerable<StudentCardInfo> AllStudents
		{
			get { return vo.Students.Where(s => s != null).Select(StudentCardInfo.Create); }
		}

		/// <summary>
		/// 撃破した妖怪一覧の取得
		/// </summary>
		public IEnumerable<YokaiCardInfo> EjectYokais
		{
			get
			{
				var index = 0;
				// The counter is captured by the lambda, so cards get indices 0, 1, 2 in the order
				// they are enumerated.
				return vo.CurrentEjectedYokaiCards.Select(y => YokaiCardInfo.Create(index++, y));
			}
		}

		/// <summary>
		/// クエスト中に実行されたコマンドの結果
		/// </summary>
		public IEnumerable<CommandInfo> CurrentResults
		{
			// Reads currentResults, which is filled only by a command callback and set back to
			// null by TurnEnd.
			get { return currentResults.Select(CommandInfo.Create); }
		}

		/// <summary>
		/// 現在ウェーブのテキスト
		/// </summary>
		public string CurrentWaveText
		{
			// The format receives the one-based current wave and the total wave count, for example
			// 2 and 3 on the second of three waves.
			get { return string.Format(Localizer.Localize("UI_PARAM_WAVE_FORMAT"), CurrentWave, vo.Waves.Count); }
		}

		/// <summary>
		/// 背景画像のパス
		/// </summary>
		public string BackgroundPath
		{
			get { return vo.BackgroundPath; }
		}

		/// <summary>
		/// BGMのパス
		/// </summary>
		public string BgmPath
		{
			get { return vo.BgmPath; }
		}

		/// <summary>
		/// 攻撃可能であるかを返す
		/// </summary>
		public bool IsAttackEnable
		{
			// True only when at least one member is in the map and every member has a yokai; with
			// three living members and two assigned, this returns false.
			get { return (selected != null) && (0 < selected.Count) && selected.All(s => s.Value != null); }
		}

		/// <summary>
		/// このターンにスキルを使用しているか
		/// </summary>
		public bool IsSkillUseInTurn
		{
			// Looks only at the current command logs, so it reports whether Skill was used in this
			// turn.
			get { return vo.CurrentCommandLogs.Any(log => log.CommandType == BattleCommandType.Skill); }
		}

		/// <summary>
		/// クエスト中のメニューを取得
		/// </summary>
		public QuestMenuInfo MenuInfo
		{
			// A new QuestMenuInfo is built on each read, so CutinEnable and SkillConfirmEnable
			// read the saved quest option again every time.
			get { return new QuestMenuInfo(vo.Students, OptionDM.GetQuestOption(), IsInTutorial); }
		}

		/// <summary>
		/// ノーマルラックカウントのテキストを取得
		/// </summary>
		public string CurrentNormalLuckCountText
		{
			get { return string.Format(Localizer.Localize("UI_PARAM_LUCK_COUNT"), vo.NormalLuckCount); }
		}

		/// <summary>
		/// 追加ドロップカウントのテキストを取得
		/// </summary>
		public string AdditionalLuckCountText
		{
			get { return string.Format(Localizer.Localize("UI_PARAM_ADDITIONAL_DROP_COUNT"), vo.CurrentAdditionalLuckCount); }
		}

		/// <summary>
		/// 獲得アイテム数を取得
		/// </summary>
		public int GainItemCount
		{
			// Returns 0 while there is no result yet, so it can be read before the quest ends.
			get { return vo.Result != null ? vo.Result.GainedItems.Count : 0; }
		}

		/// <summary>
		/// カットインを使用するか
		/// </summary>
		public bool CutinEnable
		{
			get { return MenuInfo.CutinEnable; }
		}

		/// <summary>
		/// スキル選択時に確認を出すか
		/// </summary>
		public bool SkillConfirmEnable
		{
			get { return MenuInfo.SkillConfirmEnable; }
		}

		/// <summary>
		/// 選択中の攻撃ターゲットのインデックスを取得
		/// </summary>
		public int AttackTargetIndex
		{
			get { return vo.CurrentWave.TargetEnemyIndex; }
		}

		/// <summary>
		/// チュートリアル中か
		/// </summary>
		public bool IsInTutorial
		{
			get { return !AccountDM.IsEndTutorial; }
		}

		/// <summary>
		/// クエスト開始ボイス
		/// </summary>
		public string QuestStartVoice { get; private set; }

		/// <summary>
		/// クエスト失敗ボイス
		/// </summary>
		public string QuestFailVoice { get; private set; }

		/// <summary>
		/// ランクアップボイス
		/// </summary>
		public string RankUpVoice { get; private set; }

		/// <summary>
		/// クエストを開始したクエストカテゴリー
		/// </summary>
		public QuestCategory FromCategory { get; private set; }

		/// <summary>
		/// クエストを開始したステージID
		/// </summary>
		public int FromStageId { get; private set; }

		public QuestModel(BattleVO vo, QuestCategory category, int stageId)
		{
			// vo must be set before the Decide calls below, because they read the formation and
			// student lists from it.
			this.vo = vo;
			this.selected = new Dictionary<StudentCardInfo, YokaiCardInfo>();
			this.FromCategory = category;
			this.FromStageId = stageId;

			// 画面遷移後も使用するので初めに決めて置く
			QuestStartVoice = DecideQuestStartVoice();
			QuestFailVoice = DecideQuestFailVoice();
			RankUpVoice = DecideRankUpVoice();
		}

		/// <summary>
		/// スキルの使用
		/// </summary>
		/// <param name="info">スキルを使用するキャラ情報</param>
		/// <param name="skillInfo">対象のスキル情報</param>
		/// <param name="success">成功時のコールバック</param>
		public void UseSkill(StudentCardInfo info, SkillInfo skillInfo, Action success)
		{
			// The callback replaces the stored battle object with the one returned and records the
			// results before success runs, so success reads the updated state.
			BattleQuestDM.ExecuteSkill(vo, info.Id, skillInfo.Id, (vo, results) =>
			{
				this.vo = vo;
				this.currentResults = results;
				success.SafeInvoke();
			});
		}

		/// <summary>
		/// 攻撃
		/// </summary>
		/// <param name="success">成功時のコールバック</param>
		public void Attack(Action success)
		{
			// Sends the Index of each chosen yokai in the map's enumeration order; every value is
			// dereferenced, so callers check IsAttackEnable first.
			BattleQuestDM.ExecuteAttack(vo, selected.Select(kv => kv.Value.Index).ToList(), (vo, results) =>
			{
				this.vo = vo;
				this.currentResults = results;
				success.SafeInvoke();
			});
		}

		/// <summary>
		/// 途中再開のコマンド実行
		/// </summary>
		/// <param name="success">成功時のコールバック</param>
		public void Resurrection(Action success)
		{
			// Follows the same update pattern as UseSkill and Attack: the battle object and
			// results are replaced before success is invoked.
			BattleQuestDM.ExecuteResurrection(vo, (vo, results) =>
			{
				this.vo = vo;
				this.currentResults = results;
				success.SafeInvoke();
			});
		}

		/// <summary>
		/// クエスト失敗のコマンド実行
		/// </summary>
		/// <param name="success">成功時のコールバック</param>
		public void Giveup(Action success)
		{
			// Unlike the other commands, success is passed straight through and the stored battle
			// object and results stay as they were.
			BattleQuestDM.ExecuteGiveUp(vo, success);
		}

		/// <summary>
		/// 攻撃対象の変更
		/// </summary>
		/// <param name="enemyIndex">エネミーのインデックス</param>
		public void ChangeAttackTarget(int enemyIndex)
		{
			BattleQuestDM.SelectTargetEnemy(vo, enemyIndex);
		}

		/// <summary>
		/// 妖怪カードの選択を初期化する
		/// </summary>
		public void InitializeSelectYokai()
		{
			// Rebuilds the map from scratch; a null or dead formation slot gets no entry, so only
			// living members need a yokai before IsAttackEnable can be true.
			selected.Clear();
			foreach (var card in MainStudents)
			{
				if (card == null || card.IsDead)
				{
					continue;
				}

				selected.Add(card, null);
			}
		}

		/// <summary>
		/// 妖怪を選択する
		/// </summary>
		/// <returns>処理が成功したかを返す</returns>
		public bool SelectYokai(YokaiCardInfo info)
		{
			// The target is the first member with no yokai in the dictionary's enumeration order;
			// when every member is filled, or the map is empty after TurnEnd, the Key is null and
			// an exception is thrown.
			var current = selected.FirstOrDefault(kv => kv.Value == null).Key;
			if (current == null)
			{
				throw new Exception("current key is null.");
			}

			// すでに選択されているか
			if (selected.Values.Any(v => (v != null) && (v.Index == info.Index)))
			{
				return false;
			}

			// すでに選択済か
			if (selected[current] != null)
			{
				return false;
			}

			selected[current] = info;
			return true;
		}

		/// <summary>
		/// 妖怪カードの選択を解除を試みる
		/// </summary>
		/// <param name="info">対象の妖怪カード情報</param>
		/// <returns>解除できたか</returns>
		public bool TryUnselect(YokaiCardInfo info)
		{
			// 選択している妖怪じゃないかチェック
			if (!selected.Values.Any(v => (v != null) && (v.Index == info.Index)))
			{
				return false;
			}

			// Finds the member that holds the card; clearing that value makes the member the next
			// one SelectYokai fills if it is earliest in the map.
			var student = GetTargetYokaiSelectedStudent(info);
			if ((student == null) || (selected[student].Index != info.Index))
			{
				return false;
			}

			// Example: with A holding y1, B holding y2 and C empty, unselecting y1 empties A, and
			// the next SelectYokai call fills A before C.
			selected[student] = null;
			return true;
		}

		/// <summary>
		/// 選択中の妖怪カードと対応しているキャラ情報一覧を取得する
		/// </summary>
		public SelectedCardInfo[] GetSelectedCardInfo()
		{
			// Includes members with no yokai yet, which appear with a null yokai.
			return selected.Select(kv => new SelectedCardInfo(kv.Key, kv.Value)).ToArray();
		}

		/// <summary>
		/// 選択中の妖怪カードの配列を返す
		/// </summary>
		public YokaiCardInfo[] GetSelectedYokaiCard()
		{
			// Only chosen cards are returned, so the array is shorter than the member count while
			// selection is incomplete.
			return selected.Values.Where(v => v != null).ToArray();
		}

		/// <summary>
		/// 妖怪がいないキャラカードの先頭を取得する
		/// </summary>
		public StudentCardInfo FirstUnselectedStudent()
		{
			// Returns null when every member has a yokai or the map is empty.
			return selected.FirstOrDefault(kvp => (kvp.Key != null) && (kvp.Value == null)).Key;
		}

		/// <summary>
		/// 妖怪に割り当てられているキャラを取得する
		/// </summary>
		/// <param name="info">対象の妖怪カード情報</param>
		public StudentCardInfo GetTargetYokaiSelectedStudent(YokaiCardInfo info)
		{
			// Matches by card Index; returns null when no member holds the card.
			return selected.FirstOrDefault(kvp => (kvp.Value != null) && (kvp.Value.Index == info.Index)).Key;
		}

		/// <summary>
		/// 特殊攻撃情報の取得
		/// </summary>
		public SpecialYokaiAttackInfo GetSpecialYokaiAttackInfo(MyYokaiCardVO vo)
		{
			return new SpecialYokaiAttackInfo(vo);
		}

		/// <summary>
		/// コンティニュー情報を取得
		/// </summary>
		public ContinueInfo GetContinueInfo()
		{
			// Combines the battle state with the player's current money and the fixed resurrection
			// cost.
			return new ContinueInfo(vo, UserDM.Money, AppParameter.BattleResurrectionCost);
		}

		/// <summary>
		/// ターンの終了
		/// </summary>
		public void TurnEnd()
		{
			// After this, SelectYokai throws until InitializeSelectYokai rebuilds the map, and
			// CurrentResults has no list to read until the next command.
			selected.Clear();
			currentResults = null;
		}

		/// <summary>
		/// オプションの保存
		/// </summary>
		public void SaveMenuOption(QuestMenuInfo info)
		{
			OptionDM.SaveQuestOption(info.BgmVolume, info.SeVolume, info.VoiceVolume, info.CutinEnable, info.SkillConfirmEnable);
		}

		/// <summary>
		/// 指定チュートリアルを閲覧済み済み判定
		/// </summary>
		public override bool IsClearEasyTutorial(EasyTutorialType tutorialType)
		{
			// During the tutorial only the in-memory list is checked, so hints read there are not
			// counted once the tutorial has ended.
			if (this.IsInTutorial)
			{
				if (this.readEasyTutorialForTutorial == null)
				{
					this.readEasyTutorialForTutorial = new List<EasyTutorialType>();
				}
				return this.readEasyTutorialForTutorial.Contains(tutorialType);
			}

			return base.IsClearEasyTutorial(tutorialType);
		}

		/// <summary>
		/// 指定チュートリアルを閲覧済にする
		/// </summary>
		public override void EasyTutorialClear(EasyTutorialType tutorialType, System.Action endCallback)
		{
			if (this.IsInTutorial)
			{
				if (this.readEasyTutorialForTutorial == null)
				{
					this.readEasyTutorialForTutorial = new List<EasyTutorialType>();
				}
				// Add does not check for duplicates; Contains in IsClearEasyTutorial works either
				// way.
				this.readEasyTutorialForTutorial.Add(tutorialType);
				// During the tutorial the callback runs at once, without going through the base
				// class.
				endCallback.SafeInvoke();
			}
			else
			{
				base.EasyTutorialClear(tutorialType, endCallback);
			}
		}

		/// <summary>
		/// 経験値情報の取得
		/// </summary>
		public QuestResultExpInfo GetQuestResultExpInfo()
		{
			return new QuestResultExpInfo(vo.Result, RankUpVoice);
		}

		/// <summary>
		/// 獲得アイテム情報の取得
		/// </summary>
		public QuestResultGainItemInfo GetQuestResultGainItemInfo()
		{
			return new QuestResultGainItemInfo(vo.Result);
		}

		/// <summary>
		/// 使用するキャラのアセットパス取得
		/// </summary>
		public Tuple<string[], string[]> GetStudentAssetPathList()
		{
			// HashSets remove duplicates, such as two members sharing a card or a skill effect;
			// the first array holds images and skill assets, the second holds effect assets.
			var assetPathList = new HashSet<string>();
			var effectAssetPathList = new HashSet<string>();

			// Every expression value is enumerated, so each member's mini character is loaded in
			// all expressions the skill cut-in may use.
			var expressionTypeList = Enum.GetValues(typeof (CharacterExpressionType));

			// キャラのパスを取得する
			var students = vo.Students;
			foreach (var student in students)
			{
				if (student == null)
				{
					continue;
				}

				// スキルカード
				assetPathList.Add(PathUtil.GetStudentNoFrameCardPath(student.CardMId));

				// スキルカットインのミニキャラ
				foreach (CharacterExpressionType expressionType in expressionTypeList)
				{
					assetPathList.Add(PathUtil.GetMiniCharacterPath(student.CharacterMId, expressionType));
				}

				// 味方キャラ選択
				assetPathList.Add(PathUtil.GetStudentCardThumbPath(student.CharacterMId));

				// レイド結果カード
				assetPathList.Add(PathUtil.GetStudentStripCardPath(student.CardMId));

				// スキルのリソース
				if (student.QuestSkill1VO != null)
				{
					// Each of the three skills is checked the same way: a null skill is skipped
					// and so is any null or empty path, so no empty key reaches the loader.
					if (!string.IsNullOrEmpty(student.QuestSkill1VO.AssetPath))
					{
						assetPathList.Add(student.QuestSkill1VO.AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill1VO.Effect1AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill1VO.Effect1AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill1VO.Effect2AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill1VO.Effect2AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill1VO.Effect3AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill1VO.Effect3AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill1VO.Effect4AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill1VO.Effect4AssetPath);
					}
				}

				if (student.QuestSkill2VO != null)
				{
					if (!string.IsNullOrEmpty(student.QuestSkill2VO.AssetPath))
					{
						assetPathList.Add(student.QuestSkill2VO.AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill2VO.Effect1AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill2VO.Effect1AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill2VO.Effect2AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill2VO.Effect2AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill2VO.Effect3AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill2VO.Effect3AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill2VO.Effect4AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill2VO.Effect4AssetPath);
					}
				}

				if (student.QuestSkill3VO != null)
				{
					if (!string.IsNullOrEmpty(student.QuestSkill3VO.AssetPath))
					{
						assetPathList.Add(student.QuestSkill3VO.AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill3VO.Effect1AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill3VO.Effect1AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill3VO.Effect2AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill3VO.Effect2AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill3VO.Effect3AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill3VO.Effect3AssetPath);
					}

					if (!string.IsNullOrEmpty(student.QuestSkill3VO.Effect4AssetPath))
					{
						effectAssetPathList.Add(student.QuestSkill3VO.Effect4AssetPath);
					}
				}
			}

			// 攻撃時に流すエフェクト
			effectAssetPathList.Add("anim_quest|Attack");


			// Both HashSets are converted to arrays, so the order of paths in them is not
			// meaningful.
			return Tuple<string[], string[]>.Get(assetPathList.ToArray(), effectAssetPathList.ToArray());
		}

		/// <summary>
		/// 使用する妖怪のアセットパス取得
		/// </summary>
		public Tuple<string[], string[]> GetAllYokaiAssetPath()
		{
			var assetPathList = new HashSet<string>();
			var effectAssetPathList = new HashSet<string>();

			// 妖怪カードのパスを取得する
			var yokais = vo.Yokais;
			foreach (var yokai in yokais)
			{
				if (yokai == null)
				{
					continue;
				}

				assetPathList.Add(PathUtil.GetYokaiCardSmallPath(yokai.CardMId));
				assetPathList.Add(PathUtil.GetYokaiStripCardPath(yokai.CardMId));
				assetPathList.Add(PathUtil.GetYokaiCardNoBgPath(yokai.CardMId));
				assetPathList.Add(PathUtil.GetYokaiCardThumbPath(yokai.CardMId));
				// Only the Normal expression is loaded for yokai, unlike students, which load
				// every expression.
				assetPathList.Add(PathUtil.GetMiniCharacterPath(yokai.CharacterMId, CharacterExpressionType.Normal));

				if (yokai.QuestSkillVO != null)
				{
					if (!string.IsNullOrEmpty(yokai.QuestSkillVO.AssetPath))
					{
						assetPathList.Add(yokai.QuestSkillVO.AssetPath);
					}

					if (!string.IsNullOrEmpty(yokai.QuestSkillVO.Effect1AssetPath))
					{
						effectAssetPathList.Add(yokai.QuestSkillVO.Effect1AssetPath);
					}

					if (!string.IsNullOrEmpty(yokai.QuestSkillVO.Effect2AssetPath))
					{
						effectAssetPathList.Add(yokai.QuestSkillVO.Effect2AssetPath);
					}

					if (!string.IsNullOrEmpty(yokai.QuestSkillVO.Effect3AssetPath))
					{
						effectAssetPathList.Add(yokai.QuestSkillVO.Effect3AssetPath);
					}

					if (!string.IsNullOrEmpty(yokai.QuestSkillVO.Effect4AssetPath))
					{
						effectAssetPathList.Add(yokai.QuestSkillVO.Effect4AssetPath);
					}
				}
			}

			return Tuple<string[], string[]>.Get(assetPathList.ToArray(), effectAssetPathList.ToArray());
		}

		/// <summary>
		/// 使用するエネミーのリソースパス一覧を返す
		/// </summary>
		public string[] GetAllEnemyAssetPaths()
		{
			var assetPathList = new HashSet<string>();

			// エネミーのパスを取得する
			var waves = vo.Waves;
			// Covers every wave, not only the current one, so enemies of later waves are loaded in
			// advance; duplicates across waves collapse in the HashSet.
			foreach (var wave in waves)
			{
				if (wave == null)
				{
					continue;
				}

				var enemies = wave.Enemies;
				foreach (var enemy in enemies)
				{
					if (enemy == null)
					{
						continue;
					}

					assetPathList.Add(enemy.AssetPath);
				}
			}

			return assetPathList.ToArray();
		}

		/// <summary>
		/// チュートリアルで使用するリソースパス一覧を渡す
		/// </summary>
		public string[] GetTutorialAssetPaths(EasyTutorialType type)
		{
			return EasyTutorialDM.GetAssetPaths(type);
		}

		/// <summary>
		/// 各種ボイスのパス取得
		/// </summary>
		public string[] GetVoicePaths()
		{
			// A List is used here, so a path shared by two characters appears once for each of
			// them.
			var paths = new List<string>();

			// キャラボイスをキャラIdから割り出す
			vo.Students.Where(s => s != null)
				.ForEach(s =>
				{
					paths.AddRange(VoiceDM.GetVoices(s.CharacterMId, VoiceType.QuestAttack).Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));

					paths.AddRange(VoiceDM.GetVoices(s.CharacterMId, VoiceType.QuestDamage).Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));

					paths.AddRange(VoiceDM.GetVoices(s.CharacterMId, VoiceType.QuestAcceptedDebuff).Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));

					paths.AddRange(VoiceDM.GetVoices(s.CharacterMId, VoiceType.QuestDead).Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));

					paths.AddRange(VoiceDM.GetVoices(s.CharacterMId, VoiceType.QuestSkill).Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));

					paths.AddRange(VoiceDM.GetVoices(s.CharacterMId, VoiceType.QuestClear).Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));
				});

			// 妖怪ボイスをキャラIdから割り出す
			vo.Yokais.Where(y => y != null)
				.ForEach(y =>
				{
					paths.AddRange(VoiceDM.GetVoices(y.CharacterMId, VoiceType.QuestYoketsu).Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));

					paths.AddRange(VoiceDM.GetVoices(y.CharacterMId, VoiceType.QuestYokaiSkill).Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));
				});

			// コンティニューボイスをキャラIdから割り出す( 表示中のキャラクターのみ )
			paths.AddRange(GetVoices(SelectVoiceType.IncludeAliveStudent, VoiceType.QuestContinue));

			// 初期化時に決めたクエスト開始ボイス
			paths.Add(QuestStartVoice);

			// 初期化時に決めたクエスト失敗ボイス
			paths.Add(QuestFailVoice);

			// 初期化時に決めたクエストランクアップボイス
			paths.Add(RankUpVoice);

			return paths.ToArray();
		}

		/// <summary>
		/// 味方全体攻撃ボイスアセットパス取得
		/// </summary>
		public string DecideAttackAllVoice()
		{
			// Chosen again at every call from living formation members, unlike the start, fail and
			// rank-up voices fixed at construction.
			return DecideOneVoice(SelectVoiceType.IncludeAliveStudent, VoiceType.QuestAttack);
		}

		/// <summary>
		/// クエストクリアボイスアセットパス取得
		/// </summary>
		public string DecideQuestClearVoice()
		{
			return DecideOneVoice(SelectVoiceType.IncludeAliveStudent, VoiceType.QuestClear);
		}

		public string DecideQuestContinueVoice()
		{
			return DecideOneVoice(SelectVoiceType.IncludeAliveStudent, VoiceType.QuestContinue);
		}

		/// <summary>
		/// クエスト開始ボイスアセットパス取得
		/// </summary>
		private string DecideQuestStartVoice()
		{
			return DecideOneVoice(SelectVoiceType.IncludeAliveStudent, VoiceType.QuestStart);
		}

		/// <summary>
		/// クエスト失敗ボイスアセットパス取得
		/// </summary>
		private string DecideQuestFailVoice()
		{
			// IncludeAllStudent lets fallen members speak the fail voice, which matters when the
			// whole formation is down.
			return DecideOneVoice(SelectVoiceType.IncludeAllStudent, VoiceType.QuestFail);
		}

		/// <summary>
		/// クエストランクアップボイスアセットパス取得
		/// </summary>
		private string DecideRankUpVoice()
		{
			// All covers every student plus every yokai, so the rank-up voice may come from any of
			// them.
			return DecideOneVoice(SelectVoiceType.All, VoiceType.QuestResultRankUp);
		}

		/// <summary>
		/// 条件に合ったボイスを1つ決める
		/// </summary>
		private string DecideOneVoice(SelectVoiceType selectType, VoiceType voiceType)
		{
			// Takes the first element of the shuffled candidate list; FirstOrDefault gives null
			// when no candidate exists.
			return GetVoices(selectType, voiceType)
				.Shuffle()
				.FirstOrDefault();
		}

		/// <summary>
		/// 条件に合ったボイスのパス一覧を返す
		/// </summary>
		/// <param name="selectType"> 選択するキャラのタイプ( まとめて指定できる )</param>
		private List<string> GetVoices(SelectVoiceType selectType, VoiceType voiceType)
		{
			var paths = new List<string>();

			// 全てのキャラを対象とする場合（戦闘不能のキャラも含む）
			if ((selectType & SelectVoiceType.IncludeAllStudent) == SelectVoiceType.IncludeAllStudent)
			{
				var students = vo.Students;
				foreach (var t in students)
				{
					if (t == null)
					{
						continue;
					}

					var voices = VoiceDM.GetVoices(t.CharacterMId, voiceType);

					// A character with no voices of this type is skipped; entries that are null or
					// have an empty path are filtered out below.
					if (voices == null)
					{
						continue;
					}

					paths.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));
				}
			}
			// 現在表示中のキャラを対象とする場合（戦闘不能のキャラは除く）
			else if ((selectType & SelectVoiceType.IncludeAliveStudent) == SelectVoiceType.IncludeAliveStudent)
			{
				var formation = vo.Formation;
				for (var i = 0; i < formation.Count; i++)
				{
					// Null and dead slots are skipped, so only members still shown on screen count
					// here.
					if ((formation[i] == null) || (formation[i].IsDead))
					{
						continue;
					}

					var voices = VoiceDM.GetVoices(formation[i].CharacterMId, voiceType);

					if (voices == null)
					{
						continue;
					}

					paths.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));
				}
			}

			// 妖怪のボイスを対象とする場合
			if ((selectType & SelectVoiceType.IncludeYokai) == SelectVoiceType.IncludeYokai)
			{
				var yokais = vo.Yokais;
				for (var i = 0; i < yokais.Count; i++)
				{
					if (yokais[i] == null)
					{
						continue;
					}

					var voices = VoiceDM.GetVoices(yokais[i].CharacterMId, voiceType);

					if (voices == null)
					{
						continue;
					}

					paths.AddRange(voices.Where(v => (v != null) && (!string.IsNullOrEmpty(v.AssetPath)))
						.Select(v => v.AssetPath));
				}
			}

			return paths;
		}

		/// <summary>
		/// デバック用やキャラの選択方法が特殊な場合拡張可能なフラグ
		/// </summary>
		[Flags]
		private enum SelectVoiceType
		{
			/// <summary>
			/// Each value is a separate bit, so several can be combined with | and tested with
			/// &amp;.
			/// </summary>
			IncludeAliveStudent = 1 << 0,		// 現在表示中のキャラを対象とする（戦闘不能以外）
			IncludeAllStudent = 1 << 1,			// 全てのキャラを対象とする（戦闘不能含む）
			IncludeYokai = 1 << 2,				// 妖怪を全て対象とする
			All = IncludeAllStudent | IncludeYokai
		}
	}
}

/*
 * Shows one unit card's name, card art, level, experience gauge and stat rows, and animates the
 * gauge for a strengthen result. Initialize fills everything from a CardStatusInfo and keeps it in
 * info. InitializeDryrun rewrites the stat rows and level for a preview, colouring red each stat
 * the preview raises over the selected base card, and leaves info holding the preview.
 * SetStrengthenAnimation takes info.Lv and the gauge's current value as its starting point when it
 * adds gauge tweens to a caller's GoTweenFlow. A long tap opens a status and skill popup for
 * whatever info holds.
 */
namespace Product.View.Parts
{
	using System;
	using Product.DM;
	using Product.View.Model;
	using Product.UI.Component;
	using UnityEngine;


	/// <summary>
	/// ユニットステータスUIパーツ
	/// </summary>
	public class UnitStatusParts : MonoBehaviour
	{
		/// <summary>パラメータラベルのタイプ</summary>
		private enum ParamType
		{
			/// <summary>コスト</summary>
			Cost,
			/// <summary>攻撃力</summary>
			Offense,
			/// <summary>防御力</summary>
			Defence,
			/// <summary>最大HP</summary>
			Hp,
			/// <summary>限界突破回数</summary>
			LimitBreakCount,
			/// <summary>親密度</summary>
			Intimacy,
		}

		/// <summary>
		/// パラメータコンポーネント
		/// </summary>
		[System.Serializable]
		public struct ParamComponent
		{
			/// <summary>ルート要素</summary>
			public GameObject Root;
			/// <summary>パラメータのラベル</summary>
			public BasicText Label;
			/// <summary>パラメータの値</summary>
			public BasicText Value;
		}

		/// <summary>ユニット名</summary>
		[SerializeField]
		private BasicText cardName;
		/// <summary>ユニットカード</summary>
		[SerializeField]
		private CardMediumParts cardParts;
		/// <summary>レベル</summary>
		[SerializeField]
		private BasicText lv;
		/// <summary>経験値ゲージ</summary>
		[SerializeField]
		private BasicSlider expGauge;
		/// <summary>パラメータコンポーネント</summary>
		[SerializeField]
		private ParamComponent[] paramComponents;
		/// <summary>ユニットカードのボタン</summary>
		[SerializeField]
		private BasicButton cardButton;

		/// <summary>カード情報</summary>
		private CardStatusInfo info;

		// The editor wired a long tap on the card's button to OnLongTap.
		void Awake() { this.cardButton.LongTapHandler.AddListener(this.OnLongTap); }

		private static System.Action<ParamComponent> cbk;

		/// <summary>ボイスが再生されたか</summary>
		public bool IsPlayedVoice { get; private set; }

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="info">カード情報</param>
		public void Initialize(CardStatusInfo info)
		{
			// Kept for OnLongTap and as the starting level read by SetStrengthenAnimation.
			this.info = info;

			this.cardName.text = info.Name;
			this.cardParts.Setup(info.MediumAssetPath, info.Rarity, info.IsEvolution, !info.IsYokai);
			this.lv.text = info.Lv.ToString();
			this.lv.ColorType = FontColorType.DeepBlack;
			// SetStrengthenAnimation treats the gauge as running from 0 to 1, filling it to 1f for
			// each level gained.
			this.expGauge.value = info.ExpRate;

			// Yokai hide slots 4 and 5, the HP and intimacy rows; students show all six rows.
			if (info.IsYokai)
			{
				this.InitializeYokaiParam(info);
			}
			else
			{
				this.InitializeStudentParam(info);
			}

			// 未変更はすべて黒文字で表示
			this.paramComponents.ForEach(p => p.Value.ColorType = FontColorType.Black);
		}

		/// <summary>
		/// ドライラン状態の初期化
		/// </summary>
		/// <param name="dryrunResult">ドライン結果</param>
		/// <param name="selectedBaseInfo">素材選択前の選択中のベースカード</param>
		public void InitializeDryrun(CardStatusInfo dryrunResult, CardStatusInfo selectedBaseInfo)
		{
			// The dry-run helpers compare against this.info, so for the comparison it points at
			// the base card chosen before feeds.
			var lastInfo = this.info;
			this.info = selectedBaseInfo;

			if (this.info.IsYokai)
			{
				this.InitializeYokaiParamDryrun(dryrunResult);
			}
			else
			{
				this.InitializeStudentParamDryrun(dryrunResult);
			}

			this.info = lastInfo;

			// 更新分のみ上書き表示
			this.lv.text = dryrunResult.Lv.ToString();
			this.expGauge.value = dryrunResult.ExpRate;

			// From here info holds the preview, so a long tap shows the preview and
			// SetStrengthenAnimation starts from its level.
			this.info = dryrunResult;
		}

		/// <summary>
		/// 強化アニメーションの設定
		/// </summary>
		/// <param name="timeline">アニメーションのタイムライン</param>
		/// <param name="delay">強化後の情報表示までの間</param>
		/// <param name="afterLv">強化後のLv</param>
		/// <param name="afterExpRate">強化後の経験値割合</param>
		/// <param name="levelUpVoicePath">レベルアップボイスのパス</param>
		public void SetStrengthenAnimation(GoTweenFlow timeline, float delay, int afterLv, float afterExpRate, string levelUpVoicePath)
		{
			// Seconds for one full sweep of the gauge from 0 to 1; each tween's length scales with
			// the distance it covers.
			var animParamTime = 0.5f;
			var duration = 0f;
			AbstractGoTween anim = null;
			string gaugeSe = ViewConst.GetAssetBundlePath("unit_sound","se_unit_001");
			//レベルが上がらない場合は、ゲージの増減のみを表現
			if (this.info.Lv == afterLv)
			{
				// Same level: one tween from the current value to the target. For example, 0.2 to
				// 0.6 takes 0.5 × 0.4 = 0.2 s, and the looping gauge SE runs only while it plays.
				duration = animParamTime * Mathf.Abs(afterExpRate - this.expGauge.value);
				anim = this.expGauge.ValueFromTo(this.expGauge.value, afterExpRate, duration, 0, this.UpdateExpRate);
				anim.setOnBeginHandler(_ =>
				{
					SoundManager.PlaySe(gaugeSe, ScreenManager.CurrentScreen.CacheKey, true);
				});
				anim.setOnCompleteHandler(_ =>
				{
					SoundManager.StopSe(gaugeSe, false);
					this.UpdateExpRate(afterExpRate);
				});

				timeline.insert(delay, anim);
				return;
			}

			//レベルアップアニメーション作成
			Func<int, Action<AbstractGoTween>> makeLevelFunc = (int level) =>
			{
				if(level == info.Lv)
				{
					SoundManager.PlaySe(gaugeSe, ScreenManager.CurrentScreen.CacheKey, true);
				}
				return (AbstractGoTween _) =>
				{
					lv.text = level.ToString();
				};
			};

			float currentExpRate = this.expGauge.value;
			bool isPlayingVoice = !string.IsNullOrEmpty(levelUpVoicePath);
			this.IsPlayedVoice = false;

			// One segment per level gained. Each fills the gauge to 1f and starts when the
			// previous one ends, because delay grows by each duration. Example: Lv 5 at 0.4 to Lv
			// 7 at 0.3 gives a Lv 5 segment from 0.4 to 1 of 0.3 s, then a Lv 6 segment from 0 to
			// 1 of 0.5 s, then the final tween from 0 to 0.3 of 0.15 s, starting 0.8 s after the
			// first.
			for (var lv = this.info.Lv; lv < afterLv; lv++)
			{
				duration = animParamTime * (1 - currentExpRate);
				anim = this.expGauge.ValueFromTo(currentExpRate, 1f, duration, 0, this.UpdateExpRate);
				anim.setOnBeginHandler(makeLevelFunc(lv));

				//ボイス再生
				if (isPlayingVoice)
				{
					// Only the first segment gets this handler, because isPlayingVoice is cleared
					// after it; the voice and the level-up SE play when the first level fills, and
					// IsPlayedVoice records that.
					anim.setOnCompleteHandler(_ =>
					{
						IsPlayedVoice = true;
						SoundManager.PlayVoice(levelUpVoicePath, ResourceCacheKey.UnitVoice);
						SoundManager.PlaySe("common_sound|se_unit_003", ResourceCacheKey.Common, false);
					});
					isPlayingVoice = false;
				}

				timeline.insert(delay, anim);

				// Every segment after the first starts from an empty gauge.
				currentExpRate = 0f;
				delay += duration;
			}

			duration = animParamTime * afterExpRate;
			// Reached only when the level changed. After level-ups the tween starts at 0. When
			// afterLv is below info.Lv, the loop does not run and the tween goes down from a full
			// gauge. Its completion stops the gauge SE that makeLevelFunc started.
			anim = this.expGauge.ValueFromTo(this.info.Lv < afterLv ? 0 : 1f, afterExpRate, duration, 0, this.UpdateExpRate, GoEaseType.Linear, _ =>
			{
				SoundManager.StopSe(gaugeSe, true);
			});
			anim.setOnBeginHandler(_ =>
			{
				// Shows the final level as the last tween begins, after the per-level labels.
				this.lv.text = afterLv.ToString();
			});
			timeline.insert(delay, anim);
		}

		/// <summary>
		/// ロングタップ
		/// </summary>
		public void OnLongTap()
		{
			// No popup for an empty card.
			if (this.info.IsEmpty)
			{
				return;
			}

			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new CardStatusContent(this.info), new CardSkillListContent(this.info.Skills));
		}

		/// <summary>
		/// 生徒パラメータの初期化
		/// </summary>
		/// <param name="updatedInfo">更新後の情報</param>
		private void InitializeStudentParam(CardStatusInfo updatedInfo)
		{
			// Array slots differ from ParamType's values from index 3 on: slot 3 holds
			// LimitBreakCount (value 4), and slots 4 and 5 hold HP and intimacy. These rows are
			// therefore addressed by literal index.
			this.paramComponents[4].Root.SetActive(true);
			this.paramComponents[5].Root.SetActive(true);

			// 共通パラメータ
			this.SetParam(this.paramComponents[0], ParamType.Cost, updatedInfo.Cost.ToString());
			this.SetParam(this.paramComponents[1], ParamType.Offense, updatedInfo.Offense.ToString());
			this.SetParam(this.paramComponents[2], ParamType.Defence, updatedInfo.Defence.ToString());
			this.SetParam(this.paramComponents[3], ParamType.LimitBreakCount, updatedInfo.LimitBreakCountText);

			// 生徒パラメータ
			this.SetParam(this.paramComponents[4], ParamType.Hp, updatedInfo.Hp.ToString());
			this.SetParam(this.paramComponents[5], ParamType.Intimacy, updatedInfo.Intimacy.ToString());
		}

		/// <summary>
		/// 妖魔パラメータの初期化
		/// </summary>
		/// <param name="updatedInfo">更新後の情報</param>
		private void InitializeYokaiParam(CardStatusInfo updatedInfo)
		{
			// SetParam is not called for slots 4 and 5 here, so they stay hidden for yokai.
			this.paramComponents[4].Root.SetActive(false);
			this.paramComponents[5].Root.SetActive(false);

			// 共通パラメータ
			this.SetParam(this.paramComponents[0], ParamType.Cost, updatedInfo.Cost.ToString());
			this.SetParam(this.paramComponents[1], ParamType.Offense, updatedInfo.Offense.ToString());
			this.SetParam(this.paramComponents[2], ParamType.Defence, updatedInfo.Defence.ToString());
			this.SetParam(this.paramComponents[3], ParamType.LimitBreakCount, updatedInfo.LimitBreakCountText);
		}

		/// <summary>
		/// ドライラン状態の生徒パラメータの初期化
		/// </summary>
		/// <param name="dryrunResult">ドライン結果</param>
		private void InitializeStudentParamDryrun(CardStatusInfo dryrunResult)
		{
			// ステータスが上がる項目の色を変更
			this.SetParamValueColor(this.paramComponents[(int)ParamType.Offense], this.info.Offense < dryrunResult.Offense);
			// Red only for a strict increase over this.info, which InitializeDryrun sets to the
			// base card; equal or lower values are black. (int)ParamType fits here because Offense
			// and Defence match slots 1 and 2.
			this.SetParamValueColor(this.paramComponents[(int)ParamType.Defence], this.info.Defence < dryrunResult.Defence);
			// Slot 4 is the HP row; ParamType.Hp is 3.
			this.SetParamValueColor(this.paramComponents[4], this.info.Hp < dryrunResult.Hp);

			// 更新後の情報をドライランで変更
			this.InitializeStudentParam(dryrunResult);
		}

		/// <summary>
		/// ドライラン状態の妖魔パラメータの初期化
		/// </summary>
		/// <param name="dryrunResult">ドライン結果</param>
		private void InitializeYokaiParamDryrun(CardStatusInfo dryrunResult)
		{
			// ステータスが上がる項目の色を変更
			this.SetParamValueColor(this.paramComponents[(int)ParamType.Offense], this.info.Offense < dryrunResult.Offense);
			// For yokai, only offense and defence are compared.
			this.SetParamValueColor(this.paramComponents[(int)ParamType.Defence], this.info.Defence < dryrunResult.Defence);

			// 更新後の情報をドライランで変更
			this.InitializeYokaiParam(dryrunResult);
		}

		/// <summary>
		/// パラメータ値の色を設定
		/// </summary>
		/// <param name="component">パラメータコンポーネント</param>
		/// <param name="isStatusUp">値が上がっているか</param>
		private void SetParamValueColor(ParamComponent component, bool isStatusUp)
		{
			component.Value.ColorType = isStatusUp ? FontColorType.Red : FontColorType.Black;
		}

		/// <summary>
		/// ステータスの設定
		/// </summary>
		/// <param name="component">パラメータコンポーネント</param>
		/// <param name="type">パラメータのタイプ</param>
		/// <param name="paramValue">値</param>
		private void SetParam(ParamComponent component, ParamType type, string paramValue)
		{
			// Re-shows the row in case an earlier yokai setup hid it.
			component.Root.SetActive(true);
			// The label text comes from the localizer through DicKey; the value is written as
			// given.
			component.Label.DicKey = GetLabelKey(type);
			component.Value.text = paramValue;
		}

		/// <summary>
		/// パラメータのタイプからLocalizerのキーを取得する
		/// </summary>
		/// <param name="type">パラメータのタイプ</param>
		/// <returns>Localizerキー</returns>
		private static string GetLabelKey(ParamType type)
		{
			switch (type)
			{
				case ParamType.Cost: return "UI_PARAM_COST";
				case ParamType.Offense: return "UI_PARAM_ATTACK";
				case ParamType.Defence: return "UI_PARAM_DEFENSE";
				case ParamType.Hp: return "UI_PARAM_STATUS_HP";
				case ParamType.LimitBreakCount: return "UI_PARAM_LIMIT_BREAK_COUNT";
				case ParamType.Intimacy: return "UI_PARAM_TRUST";
				default: return string.Empty;
			}
		}

		/// <summary>
		/// 経験値ゲージの更新
		/// </summary>
		/// <param name="rate">経験値ゲージの割合</param>
		private void UpdateExpRate(float rate)
		{
			// Serves as each gauge tween's per-step update callback, and lets the same-level
			// completion handler land exactly on the target.
			this.expGauge.value = rate;
		}
	}
}

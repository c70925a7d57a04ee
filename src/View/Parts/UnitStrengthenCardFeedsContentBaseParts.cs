/*
 * Base for strengthen screens where feed cards are chosen for the selected base card; subclasses
 * supply the dry run, the real execution, extra selection checks and the result popup content.
 * Tapping a slot opens the feed list with three callbacks: OnValidateSelectedCard vets each added
 * card, OnSelectFeedCards stores the choice in Model and refreshes the status preview, and
 * OnDecideFeedCards fills the slots. Execute passes a dry-run check and a confirm popup, then
 * OnExecute runs the subclass call, loads the voice and plays one GoTweenFlow for the feed cards
 * and the status gauge. When the flow ends, WaitPlayVoice waits out the voice, commits the result
 * and shows the result popup; isEffectSkip carries a skip tap into that wait.
 */
namespace Product.View.Parts
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Product.UI.Component;
	using Product.UI.Exclusive;
	using Product.View.Model;
	using Product.DM;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ユニット強化素材を選択できるコンテンツのベースクラスUIパーツ
	/// </summary>
	public abstract class UnitStrengthenCardFeedsContentBaseParts : UnitStrengthenContentBaseParts
	{
		/// <summary>素材カード</summary>
		[SerializeField]
		private UnitStrengthenFeedCardParts[] feedCards;
		/// <summary>消費コイン</summary>
		[SerializeField]
		private BasicText consumeCoin;
		/// <summary>リセットボタン</summary>
		[SerializeField]
		private BasicButton resetButton;
		/// <summary>実行ボタン</summary>
		[SerializeField]
		private BasicButton executeButton;

		/// <summary>エフェクトスキップ</summary>
		private bool isEffectSkip;

		/// <summary>
		/// 実行確認ポップアップのタイトルのキー
		/// </summary>
		protected abstract string ConfirmTitleKey { get; }

		/// <summary>
		/// 実行結果のドライラン
		/// </summary>
		/// <param name="baseCard">ベースカード</param>
		/// <param name="feedCards">素材カード</param>
		/// <returns>ユニット強化結果</returns>
		protected abstract IUnitStrengthenResultInfo ExecuteDryrun(UnitListInfo baseCard, List<UnitListInfo> feedCards);

		/// <summary>
		/// 強化処理の実行
		/// </summary>
		/// <param name="callback">処理完了後のコールバック</param>
		protected abstract void Execute(Action<IUnitStrengthenResultInfo> callback);

		/// <summary>
		/// 追加選択されたカードのバリデート
		/// </summary>
		/// <param name="selectedCards">選択されたカード</param>
		/// <returns>バリデートエラーないならtrue</returns>
		protected abstract bool ValidateAddedSelectCard(List<UnitListInfo> selectedCards);

		/// <summary>
		/// 強化結果コンテンツ
		/// </summary>
		/// <param name="resultInfo">強化結果情報</param>
		/// <returns>強化結果コンテンツ</returns>
		protected abstract PopupContentBase GetStrengthenResultContent(IUnitStrengthenResultInfo resultInfo);

		/// <summary>
		/// 素材の全リセット
		/// </summary>
		public override void ResetSelectedFeeds()
		{
			this.OnClickReset();
		}

		/// <summary>
		/// アクティブ状態の設定
		/// </summary>
		/// <param name="isActive">アクティブならtrue</param>
		public override void SetActive(bool isActive)
		{
			// 無効状態では何度も処理されるのを防止
			this.resetButton.IsGray = this.executeButton.IsGray = false;

			base.SetActive(isActive);
		}

		/// <summary>
		/// Hooks the reset and execute buttons once per instance.
		/// </summary>
		void Awake() { this.resetButton.ClickHandler.AddListener(this.OnClickReset); this.executeButton.ClickHandler.AddListener(this.OnClickExecute); }

		/// <summary>
		/// 消費コインの更新
		/// </summary>
		public void UpdateConsumeCoin()
		{
			// Called with null base and feed lists; only IsNotEnoughCoin and CoinText are read.
			var result = this.ExecuteDryrun(null, null);
			this.consumeCoin.ColorType = result.IsNotEnoughCoin ? FontColorType.Red : FontColorType.Black;
			this.consumeCoin.text = result.CoinText;
		}

		/// <summary>
		/// ボタンの更新
		/// </summary>
		public void UpdateButtons()
		{
			// 無効状態では何度も処理されるのを防止
			this.resetButton.IsGray = this.executeButton.IsGray = false;

			// 表示を強制的に更新
			this.resetButton.CachedGraphicColorGroup.RecreateGraphicInfo();
			this.executeButton.CachedGraphicColorGroup.RecreateGraphicInfo();

			// Reset is usable only with at least one feed chosen, and execute only when Model
			// reports the setting complete; each disabled button is also greyed.
			this.resetButton.IsEnabled = this.Model.SelectedFeedsCards.Count > 0;
			this.resetButton.IsGray = !this.resetButton.IsEnabled;

			this.executeButton.IsEnabled = this.Model.IsCompleteCardSetting;
			this.executeButton.IsGray = !this.executeButton.IsEnabled;
		}

		/// <summary>
		/// 素材カードをタップ時
		/// </summary>
		public void OnClickFeedCard()
		{
			// Alerts only when there is neither a base card nor any feed; with feeds but no base,
			// the list still opens.
			if (this.Model.SelectedBaseCard == null && this.Model.SelectedFeedsCards.Count == 0)
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_BASE_NOTHING_ERROR", true, true);
				return;
			}

			// The list calls back into this part: validation for each added card, selection on
			// each change, and decide at the end.
			this.ShowFeedUnitList(this.OnSelectFeedCards, this.OnValidateSelectedCard, this.OnDecideFeedCards);
			// Refreshes the count, coin text and status preview for the current selection as the
			// list opens.
			this.UpdateSelectStatusView(this.Model.SelectedFeedsCards);
		}

		/// <summary>
		/// リセットボタンタップ時
		/// </summary>
		public void OnClickReset()
		{
			// A new empty list clears the feeds. The slots are then emptied, reset is disabled,
			// and the coin text is recalculated from the empty selection.
			this.Model.SelectFeeds(new List<UnitListInfo>());
			this.feedCards.ForEach(c => c.Initialize(this.Model.IsYokai));
			this.UpdateButtons();
			this.UpdateConsumeCoin();
		}

		/// <summary>
		/// 実行ボタンタップ時
		/// </summary>
		public void OnClickExecute()
		{
			// Runs on a fresh dry run. Not enough coins is checked first, then the base at its max
			// strengthen count; each shows an alert and no confirm popup.
			var result = this.ExecuteDryrun(null, null);
			if (result.IsNotEnoughCoin)
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, this.Model.NotEnoughCoinText, true, true);
				return;
			}

			else if (result.IsMaxStrengthenCount)
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, this.Model.MaxStrengthenCountErrorText, true, true);
				return;
			}

			// Model builds the confirm info from the dry-run result; confirming calls OnExecute.
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, new UnitStrengthenConfirmContent(this.Model.GetConfirmInfo(result), this.OnExecute, this.ConfirmTitleKey));
		}

		/// <summary>
		/// 初期化
		/// </summary>
		protected override void OnInitialize()
		{
			// 無効状態では表示を上書きしない
			this.resetButton.IsGray = this.executeButton.IsGray = false;

			// 表示を強制的に更新
			this.resetButton.CachedGraphicColorGroup.OverwriteGraphicInfo();
			this.executeButton.CachedGraphicColorGroup.OverwriteGraphicInfo();

			// 素材カードを初期状態に戻す
			this.feedCards.ForEach(f => f.Initialize(this.Model.IsYokai));
			this.UpdateButtons();
			this.UpdateConsumeCoin();
		}

		/// <summary>
		/// 強化素材の選択後
		/// </summary>
		/// <param name="selectedCards">選択中のカード</param>
		private void OnSelectFeedCards(List<UnitListInfo> selectedCards)
		{
			// Stores a copy, so the model does not share the list instance the unit list passes
			// in.
			this.Model.SelectFeeds(new List<UnitListInfo>(selectedCards));
			this.UpdateSelectStatusView(selectedCards);
		}

		/// <summary>
		/// 選択状態のステータス表示の更新
		/// </summary>
		/// <param name="selectedCards">選択中のカード</param>
		private void UpdateSelectStatusView(List<UnitListInfo> selectedCards)
		{
			this.UpdateUnitListInfoLabel(selectedCards);
		}

		/// <summary>
		/// 選択したカードの検証
		/// </summary>
		/// <param name="selectedCards">選択後に返されるカードリスト</param>
		/// <returns>バリデートエラーが無いならtrue</returns>
		private bool OnValidateSelectedCard(List<UnitListInfo> selectedCards)
		{
			// メインデッキ登録済みの素材カードNG
			if (selectedCards[selectedCards.Count - 1].IsInDeck)
			{
				// The last element is taken as the card just added, so the list must be non-empty;
				// a card in the main deck is refused without an alert.
				return false;
			}

			// 強化上限に達しているキャラクターNG
			if (this.Model.IsBaseCardMaxStrengthenCount)
			{
				// A base already at its strengthen limit refuses any feed.
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, this.Model.MaxStrengthenCountErrorText, true, true);
				return false;
			}

			// ベースのカード枚数+素材のカード枚数 <= 上限
			var feedCount = this.Model.ValidateSelectFeedCount(selectedCards);
			if (feedCount != null)
			{
				PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, feedCount, true, true);
				return false;
			}

			// 選択カードを追加した場合に発生するエラー
			if (!this.ValidateAddedSelectCard(selectedCards))
			{
				// A refusal from the subclass check; no alert is shown here.
				return false;
			}

			return true;
		}

		/// <summary>
		/// 素材をすべて選択した際
		/// </summary>
		private void OnDecideFeedCards()
		{
			// Slot i shows the i-th selected card, and slots past the count are emptied. For
			// example, 2 cards and 5 slots fill slots 0 and 1 and clear slots 2 to 4; cards beyond
			// the slot count get no slot.
			int feedCount = this.Model.SelectedFeedsCards.Count;

			for (int i = 0; i < this.feedCards.Length; i++)
			{
				if (i < feedCount)
				{
					UnitListInfo cardInfo = this.Model.SelectedFeedsCards[i];
					this.feedCards[i].Initialize(this.Model.IsYokai, cardInfo);
				}
				else
				{
					this.feedCards[i].Initialize(this.Model.IsYokai, null);
				}
			}
		}

		/// <summary>
		/// 強化実行
		/// </summary>
		private void OnExecute()
		{
			// Stays up until PlayStrengthenEffect hides it once the flow is built.
			ScreenManager.ShowLoadingIndicator(true);

			this.Execute(result =>
			{
				// アセットパスが指定されていないのは素材なしエラーケースのみ
				if (string.IsNullOrEmpty(result.VoicePath))
				{
					this.PlayStrengthenEffect(result);
					return;
				}

				// The voice is loaded into the UnitVoice cache before the effect starts;
				// OnStrengthenEffectComplete unloads that cache.
				ResourceManager.LoadAsync(result.VoicePath, ResourceCacheKey.UnitVoice, _ => this.PlayStrengthenEffect(result));
			});
		}

		/// <summary>
		/// ユニット一覧情報のラベル更新
		/// </summary>
		/// <param name="selectedFeeds">選択中の素材」</param>
		private void UpdateUnitListInfoLabel(List<UnitListInfo> selectedFeeds)
		{
			// Fills the count format with CardCount and CardLimit.
			var baseCount = string.Format(Localizer.Localize("UI_TITLE_UNIT_COUNT_FORMAT"), this.Model.CardCount, this.Model.CardLimit);

			var result = this.ExecuteDryrun(null, selectedFeeds);
			// Shows count and cost. The status part then previews the dry-run unit against the
			// base card; with no feed chosen it previews the base card itself, so nothing turns
			// red.
			this.UpdateUnitListInfoText(baseCount, result.CoinText, string.Empty);

			// 変更後のステータスを表示
			this.UnitStatusParts.InitializeDryrun(selectedFeeds.Count == 0 ? this.Model.SelectedBaseCard : result.ResultUnitInfo, this.Model.SelectedBaseCard);
		}

		/// <summary>
		/// 強化演出再生
		/// </summary>
		/// <param name="strengthenResult">強化結果情報</param>
		private void PlayStrengthenEffect(IUnitStrengthenResultInfo strengthenResult)
		{
			// Every tween of the effect goes into this one flow, and its completion starts
			// WaitPlayVoice.
			var timeline = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
			timeline.setOnCompleteHandler(_ => this.StartCoroutine(this.WaitPlayVoice(strengthenResult, timeline)));

			// Feed cards fade from time 0; empty slots add nothing.
			foreach (var feedComponent in this.feedCards)
			{
				feedComponent.SetStrengthenAnimation(timeline);
			}

			// The gauge starts 0.5 s in, once the feed cards' 0.5 s fade ends.
			this.UnitStatusParts.SetStrengthenAnimation(timeline, 0.5f, strengthenResult.ResultUnitInfo.Lv, strengthenResult.ResultUnitInfo.ExpRate, strengthenResult.VoicePath);

			ScreenManager.HideLoadingIndicator();

			// Cleared before play so that a skip from an earlier effect does not stop this
			// effect's voice.
			this.isEffectSkip = false;
			timeline.play();

			// The next tap skips: it stops the voice and marks the skip for WaitPlayVoice, and if
			// the flow is still running it is completed at once and destroyed.
			// OnStrengthenEffectComplete releases this interceptor.
			ScreenManager.InterceptOnce(() =>
			{
				this.isEffectSkip = true;
				SoundManager.StopCurrentVoice(true);

				if (timeline.state != GoTweenState.Running)
				{
					return;
				}

				timeline.CompleteImmediate();
				timeline.destroy();
			}, ExclusiveGroup._1);

			SoundManager.PlaySe(ViewConst.GetAssetBundlePath("unit_sound","se_unit_004"), ScreenManager.CurrentScreen.CacheKey, false);
		}

		/// <summary>
		/// 強化演出完了
		/// </summary>
		/// <param name="strengthenResult">強化結果</param>
		private void OnStrengthenEffectComplete(IUnitStrengthenResultInfo strengthenResult)
		{
			// Drops the skip interceptor if no tap used it.
			ScreenManager.ReleaseInterceptOnce();
			// Stops the looping gauge SE started during UnitStatusParts.SetStrengthenAnimation.
			SoundManager.StopSe(ViewConst.GetAssetBundlePath("unit_sound","se_unit_001"), true);
			ScreenManager.UpdateHeader();

			// 上級生・具現化が選択されていて、ポップアップに変更がない場合は共通ポップアップ
			var strengthenEffectPath = (strengthenResult as UnitStrengthenResultInfo)?.StrengthenEffectPath ?? string.Empty;
			// A non-empty effect path exists only for a UnitStrengthenResultInfo that sets one;
			// any other result type gets the plain popup.
			if (string.IsNullOrEmpty(strengthenEffectPath))
			{
				PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, this.GetStrengthenResultContent(strengthenResult));
			}
			else
			{
				WithAnimPopupParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, 25.0f, 0.0f, strengthenEffectPath, 3.0f, ScreenManager.CurrentScreen.CacheKey, this.GetStrengthenResultContent(strengthenResult));
			}

			// Frees the level-up voice loaded in OnExecute.
			ResourceManager.UnloadCache(ResourceCacheKey.UnitVoice);
		}

		/// <summary>
		/// 音声再生終了を待つ
		/// </summary>
		/// <param name="strengthenResult">強化結果情報</param>
		/// <param name="timeline">タイムライン</param>
		/// <returns>コルーチン用のEnumerator</returns>
		private IEnumerator WaitPlayVoice(IUnitStrengthenResultInfo strengthenResult, GoTweenFlow timeline)
		{
			// Polls once per frame. After a skip it stops the voice on each pass so the loop can
			// end.
			while (SoundManager.IsPlayingVoice)
			{
				// エフェクトスキップしたら再生中のボイスも停止
				if (this.isEffectSkip)
				{
					SoundManager.StopCurrentVoice(true);
				}

				yield return null;
			}

			// 演出終了後は画面入力できないように
			ScreenManager.Intercept();

			// Commits the result: it becomes the base card, and the status part shows it before
			// the feeds are cleared.
			this.Model.SelectBaseCard(strengthenResult.ResultUnitInfo);
			this.UnitStatusParts.Initialize(strengthenResult.ResultUnitInfo);
			// Clears the feeds and slots and refreshes the buttons and the cost.
			this.OnClickReset();
			timeline.destroy();

			// The result popup opens while input is still blocked; the block is lifted right
			// after.
			this.OnStrengthenEffectComplete(strengthenResult);

			ScreenManager.ReleaseIntercept();
		}
	}
}

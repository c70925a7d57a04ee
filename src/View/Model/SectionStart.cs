/*
 * Plays the effect that marks the start of a section (start, clear or failure): it triggers the
 * clear animation on game clear, a section voice and a section start visual. When the visual
 * finishes, it runs the optional onComplete and then reports done.
 */
using System;
using Product.View.Parts;

namespace Product.View.Model
{
	/// <summary>
	/// セクションの開始を扱うクラスです。
	/// </summary>
	public sealed class SectionStart : AbsQuestEffect
	{
		/// <summary>
		/// Set only by the completion callback of the section visual.
		/// </summary>
		bool isDone;

		QuestSectionType sectionType;
        Action onComplete;

		/// <summary>
		/// セクションの開始を操作する演出を初期化します。
		/// </summary>
		/// <param name="sectionType">演出を再生するセクションの種別</param>
		/// <param name="charaParts">キャラクターのパーツを扱うオブジェクト</param>
		/// <param name="hudParts">HUDのパーツを扱うオブジェクト</param>
		/// <param name="model">クエストの演出のデータを扱うオブジェクト</param>
		public SectionStart(QuestSectionType sectionType, QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, Action onComplete = null) : base(charaParts, hudParts, model)
		{
			this.sectionType = sectionType;
            this.onComplete = onComplete;
		}

		/// <summary>
		/// この演出が再生終了したかを表す値を取得する。
		/// </summary>
		/// <returns>再生終了した場合、true。再生終了していない場合、false。</returns>
		public override bool IsDone
		{
			get
			{
				return isDone;
			}
		}

		/// <summary>
		/// 再生を開始する。
		/// </summary>
		public override void Play()
		{
            // The clear animation plays only for the GameClear section.
            if (sectionType == QuestSectionType.GameClear)
            {
                charaParts.PlayMiniCharacterClearAnimation(model.MainStudents);
            }
            
            // オーディオ再生：各セクション開始時のつぶやき再生
            var voiceCue = sectionType == QuestSectionType.GameStart ? model.QuestStartVoice :
                (sectionType == QuestSectionType.GameClear ? model.DecideQuestClearVoice() :
                    model.QuestFailVoice);
            SoundManager.PlayVoice(voiceCue, ScreenManager.CurrentScreen.CacheKey);

			// ゲーム開始エフェクト生成
			QuestSectionStartEffectParts.Create(sectionType, () =>
			{
				// Runs before isDone is set, so anything waiting on IsDone sees onComplete's
				// effects already applied.
				onComplete.SafeInvoke();

				// ゲーム開始エフェクトの再生が終了したら
				isDone = true;
			});
		}
	}
}

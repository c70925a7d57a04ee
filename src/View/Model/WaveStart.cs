/*
 * Plays the wave start effect: it shows mini characters and, on a wave change, a wave banner that
 * also updates the HUD wave text. total counts the expected completions and end counts those
 * received, so IsDone waits for all of them.
 */
using Product.View.Parts;

namespace Product.View.Model
{
	/// <summary>
	/// ウェーブの開始を扱うクラスです。
	/// </summary>
	public sealed class WaveStart : AbsQuestEffect
	{
		/// <summary>
		/// Expected completions: 1 for the character show, plus 1 when waveChange is set.
		/// </summary>
		int total;
		int end;
		bool battleStart;
		bool waveChange;

		/// <summary>
		/// ウェーブの開演出始を操作する演出を初期化します。
		/// </summary>
		/// <param name="charaParts">キャラクターのパーツを扱うオブジェクト</param>
		/// <param name="hudParts">HUDのパーツを扱うオブジェクト</param>
		/// <param name="model">クエストの演出のデータを扱うオブジェクト</param>
		/// <param name="battleStart">戦闘開始演出かどうか</param>
		/// <param name="waveChange">ウェーブ切り替わりかどうか</param>
		public WaveStart(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, bool battleStart, bool waveChange) : base(charaParts, hudParts, model)
		{
			this.battleStart = battleStart;
			this.waveChange = waveChange;
		}

		/// <summary>
		/// この演出が再生終了したかを表す値を取得する。
		/// </summary>
		/// <returns>再生終了した場合、true。再生終了していない場合、false。</returns>
		public override bool IsDone
		{
			get
			{
				return total == end;
			}
		}

		/// <summary>
		/// 再生を開始する。
		/// </summary>
		public override void Play()
		{
			// The completion callback of the show tween raises end by one.
			tweens.Add(charaParts.Show(Predicate, () => end++));
			// Increments rather than assigns, so Play is expected to run once per instance.
			total += 1;

			if (waveChange)
			{
				// The banner is not a tween in the list; its callback updates the wave text and
				// counts as one completion. Example: on a wave change total is 2, and IsDone
				// becomes true after both the show and the banner finish.
				QuestSectionStartEffectParts.CreateWave(model.CurrentWaveText, () =>
				{
					hudParts.UpdateWave(model.CurrentWaveText);
					end += 1;
				});

				total += 1;
			}

			for (int i = 0; i < tweens.Count; i++)
			{
				tweens[i].play();
				Go.addTween(tweens[i]);
			}
		}

		private bool Predicate(QuestMiniCharacterParts parts)
		{
			// At battle start every mini character is shown; otherwise only the enemies.
			return battleStart || parts.IsEnemy;
		}
	}
}

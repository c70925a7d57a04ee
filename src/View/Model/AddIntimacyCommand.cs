/*
 * Plays the intimacy gain effect for a single student through that student's HUD entry, with one
 * tween whose completion callback raises end. IsDone becomes true once end equals the tween count
 * recorded at Play.
 */
using Product.View.Parts;
using System;
using Product.DM;

namespace Product.View.Model
{
	/// <summary>
	/// 親密度加算演出を扱うクラスです。
	/// </summary>
	public sealed class AddIntimacyCommand : AbsQuestEffect
	{
		private CommandInfo info;
        /// <summary>
        /// Tween count captured in Play; compared with end by IsDone.
        /// </summary>
        int total;
        /// <summary>
        /// Raised by the tween's completion callback.
        /// </summary>
        int end;

		/// <summary>
		/// 親密度加算演出を扱うクラスを初期化します。
		/// </summary>
		/// <param name="charaParts">キャラクターのパーツを扱うオブジェクト</param>
		/// <param name="model">クエストの演出のデータを扱うオブジェクト</param>
		/// <param name="commandInfo">親密度加算を操作するコマンド</param>
		public AddIntimacyCommand(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base(charaParts, hudParts, model)
		{
			info = commandInfo;
		}

		/// <summary>
		/// この演出のグループを表す値を取得する。
		/// </summary>
		public override QuestEffectGroup Group { get { return QuestEffectGroup.PlayerAttack; } }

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
            Action callfuncTween = () => end++;
            BCRAddIntimacy cast = info.GetCastData<BCRAddIntimacy>();

            // StudentId selects the HUD entry through the indexer on hudParts, and the text value
            // from the command is passed to it unchanged.
            tweens.Add(hudParts[cast.StudentId].AddIntimacy(cast.AdditionalIntimacyText, callfuncTween));
            // Taken from the whole tweens list, so with a single added tween IsDone needs exactly
            // one callback.
            total = tweens.Count;

			for (int i = 0; i < tweens.Count; i++)
			{
				tweens[i].play();
				Go.addTween(tweens[i]);
			}
        }
	}
}

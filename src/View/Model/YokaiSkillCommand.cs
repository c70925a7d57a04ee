/*
 * Builds one tween for each skill effect result of a yokai skill and queues them. The queued
 * tweens play only after the special attack cut-in finishes, or at once when cut-ins are disabled.
 */
using Product.DM;
using Product.View.Parts;
using UnityEngine;

namespace Product.View.Model
{
	/// <summary>
	/// お化けスキルを処理するコマンド.
	/// </summary>
	public sealed class YokaiSkillCommand : PlayerUseSkillCommand
	{
		public YokaiSkillCommand( QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base( charaParts, hudParts, model, commandInfo)
		{

		}

		/// <summary>
		/// 演出に使う時間を返す.
		/// </summary>
		public override float WaitDuration { get{ return -1f; } }

		/// <summary>
		/// コマンド実行の最大時間を返す.
		/// </summary>
		protected override float MaxDuration { get { return -1f; } }

		/// <summary>
		/// オートプレイを期待するコマンドかどうかを返す.
		/// </summary>
		protected override bool IsAutoPlayTween { get { return false; } }

		//============================================================
		// コマンドのセットアップをします.
		//============================================================
		protected override void SetupCommand ()
		{
			var valueObject = this.GetValueObject<BCRYokaiSkillVO >();
			var handler = new System.Action<AbstractGoTween>((tw)=>
				{
					// Each finished tween increments the inherited end counter.
					end++;
				});

			var resultList = valueObject.SkillEffectResults;

			// The special attack info supplies the effect infos shared by every result. It also
			// supplies the data the cut-in shows.
			var spAtkInfo = model.GetSpecialYokaiAttackInfo (valueObject.YokaiCardVO);

			for( int i = 0 ; i < resultList.Count ; i++)
			{
				var tween = GetResultTween (resultList [i], spAtkInfo.SkillInfo.EffectInfos, charaParts, hudParts);
				// Results that yield no tween are skipped, so they never get the handler and never
				// add to end.
				if (tween != null) {
					tween.setOnCompleteHandler (handler);
					AddTween (tween);
				}
			}
				
			// Without a cut-in, OnCompleteCutin is called directly so the queued tweens still
			// start.
			if (!model.CutinEnable) {
				OnCompleteCutin ();
			} else {
				QuestSpYokaiAtkCutinParts.Create (spAtkInfo, OnCompleteCutin);
			}
		}

		//============================================================
		// カットイン終了時に呼び出されるハンドラ.
		//============================================================
		void OnCompleteCutin()
		{
			// This starts every tween queued by AddTween in SetupCommand.
			PlayAddedTween ();
		}
	}
}

/*
 * Turns one enemy command result into animation. Play picks a handler by ResultType: attack,
 * repair, or an offense or defence buff or debuff. Each handler queues the enemy's own motion in
 * tweens and the per-target effects in addTweens, and Play starts only the motion. The motion's
 * first callback then starts the added tweens, so targets react after the enemy acts. Every tween
 * shares one end callback that increments end, and IsDone compares end with total, the count of
 * both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.View.Parts;
using UnityEngine;

namespace Product.View.Model
{
	public sealed class EnemyActCommand : AbsQuestEffect
	{
		/// <summary>
		/// total and end stay 0 when Play matches no result type, so IsDone is then true at once
		/// and WaitDuration stays -1.
		/// </summary>
		int total;

		int end;

		/// <summary>
		/// Target-side tweens, held back until the enemy motion's callback starts them; Clear
		/// finishes them along with the base list.
		/// </summary>
		IList<AbstractGoTween> addTweens = new List<AbstractGoTween> ();

		float waitDuration = -1;

		CommandInfo info;

		public EnemyActCommand (QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model, CommandInfo commandInfo) : base (charaParts, hudParts, model)
		{
			info = commandInfo;
		}

		public override QuestEffectGroup Group {
			get { return QuestEffectGroup.EnemyAttack; }
		}

		public override float WaitDuration {
			get { return waitDuration; }
		}

		public override bool IsDone {
			get {
				return total == end;
			}
		}

		protected override float MaxDuration {
			get { return 5; }
		}

		public override void Play ()
		{
			if (info.ResultType == BattleCommandResultType.EnemyAttack) {
				EnemyAttack ();
			} else if (info.ResultType == BattleCommandResultType.EnemyRepair) {
				EnemyRepair ();
			} else if (info.ResultType == BattleCommandResultType.EnemyDefenseBuff) {
				EnemyDefenceBuff ();
			} else if (info.ResultType == DM.BattleCommandResultType.EnemyDefenseDebuff) {
				EnemyDefenceDebuff ();
			} else if (info.ResultType == DM.BattleCommandResultType.EnemyOffenseBuff) {
				EnemyOffenseBuff ();
			} else if (info.ResultType == DM.BattleCommandResultType.EnemyOffenseDebuff) {
				EnemyOffenseDebuff ();
			}

			// Every handler puts exactly one tween in this list, the enemy's motion, so this loop
			// starts that single motion.
			for (int i = 0; i < tweens.Count; i++) {
				tweens [i].play ();
				Go.addTween (tweens [i]);
			}
		}

		void EnemyAttack ()
		{
			Action endAction = () => {
				end++;
			};

			// Runs the same two start steps as Play and is applied to addTweens from inside the
			// motion callback.
			Action<AbstractGoTween> collectionPlay = delegate(AbstractGoTween tw) {
				tw.play ();
				Go.addTween (tw);
			};

			BCREnemyAttackVO vo = info.GetCastData<BCREnemyAttackVO> ();

			List<string> voicePaths = new List<string> ();

			var targetIds = vo.TargetStudentIds;

			bool isTargetAllDead = false;
			for (int i = 0; i < targetIds.Count; i++) {

				var target = model.MainStudents.FirstOrDefault (s => s != null && s.Id == targetIds [i]);

				// A target not found among MainStudents is passed to StudentDamage as dead.
				bool isTargetDead = target == null ? true : target.IsDead;

				// 味方のダメージ表示
				addTweens.Add (charaParts [targetIds [i]].StudentDamage (vo.AssetPath, 
					vo.Damages [i], vo.IsCritical, isTargetDead, endAction));
				// Each target adds two tweens, for character damage and HUD damage, matched to
				// Damages by position. With 3 targets, total becomes 3*2+1 = 7 once the attack
				// motion is added.
				addTweens.Add (hudParts [targetIds [i]].Damage (vo.Damages [i], endAction));

				// The flag becomes true at the first dead target and stays true. Voices are
				// therefore collected only for targets before that one, and no voice plays at the
				// end. For example, targets alive, dead, alive collect one voice and play none.
				isTargetAllDead |= isTargetDead;

				// 全滅していない時はダメージボイスを保存
				if (!isTargetAllDead) {
					var damageTarget = model.AllStudents.FirstOrDefault (s => s.Id == targetIds [i]);
					voicePaths.Add (damageTarget.DecideDamageVoice ());
				}
			}

			tweens.Add (charaParts [vo.EnemyIndex].Attack (() => {
				addTweens.ForEach (collectionPlay);
			}, endAction));

			total = tweens.Count + addTweens.Count;

			// The attack waits 0.35 s, shorter than the 0.6 s set by the skill-based handlers.
			waitDuration = 0.35f;

			if (!isTargetAllDead) {
				// Shuffle followed by FirstOrDefault picks one collected voice at random.
				var path = voicePaths.Shuffle().FirstOrDefault();
				SoundManager.PlayVoice(path, ScreenManager.CurrentScreen.CacheKey);
			}
		}

		void EnemyRepair ()
		{
			Action endAction = delegate {
				end++;
			};

			Action<AbstractGoTween> collectionPlay = delegate(AbstractGoTween tw) {
				tw.play ();
				Go.addTween (tw);
			};

			// キャストする
			BCREnemyRepairVO vo = info.GetCastData<BCREnemyRepairVO> ();
			List<int> targetIndexes = vo.TargetEnemyIndexes;
			// Each target enemy's parts are paired with its heal value by position, so
			// EffectValues needs at least as many entries as TargetEnemyIndexes.
			var targetParts = new Tuple<QuestMiniCharacterParts, int> [targetIndexes.Count];

			for (int i = 0; i < targetIndexes.Count; i++) {
				targetParts [i] = Tuple<QuestMiniCharacterParts, int>.Get (charaParts [targetIndexes [i]], vo.EffectValues [i]);
			}

			// 回復エフェクトのアタッチ
			for (int i = 0; i < targetParts.Length; i++) {
				var addTw = targetParts [i].A.EnemyHeal (vo.AssetPath, targetParts [i].B, endAction);
				// A null heal tween is not added, so total counts only tweens actually queued.
				if (addTw != null) {
					addTweens.Add (addTw);
				}
			}

			// キャストのモーション
			tweens.Add (charaParts [vo.EnemyIndex].UseSkill (delegate {
				addTweens.ForEach (collectionPlay);
			}, endAction));

			total = tweens.Count + addTweens.Count;

			waitDuration = 0.6f;
		}

		void EnemyOffenseBuff ()
		{

			Action endAction = delegate {
				end++;
			};

			Action<AbstractGoTween> collectionPlay = delegate(AbstractGoTween tw) {
				tw.play ();
				Go.addTween (tw);
			};

			// キャストする
			BCREnemyOffenseBuff vo = info.GetCastData<BCREnemyOffenseBuff> ();
			List<int> indexes = vo.TargetEnemyIndexes;

			for (int i = 0; i < indexes.Count; i++) {
				// Enemy buffs pass true as the third argument, where the student debuffs below
				// pass false, together with the buff's remaining turns.
				var addTw = charaParts [indexes [i]].AddSkillEffectEnemy (vo.AssetPath, QuestSkillEffectResultType.OffenseBuff, true, vo.RemainTurn, endAction);
				if (addTw != null) {
					addTweens.Add (addTw);
				}
			}

			// キャストモーションのアタッチ
			tweens.Add (charaParts [vo.EnemyIndex].UseSkill (() => {
				addTweens.ForEach (collectionPlay);
			}, endAction));

			total = tweens.Count + addTweens.Count;

			waitDuration = 0.6f;
		}

		void EnemyDefenceBuff ()
		{
			Action endAction = delegate {
				end++;
			};

			Action<AbstractGoTween> collectionPlay = delegate(AbstractGoTween tw) {
				tw.play ();
				Go.addTween (tw);
			};

			// キャストする
			BCREnemyDefenceBuff vo = info.GetCastData<BCREnemyDefenceBuff> ();
			List<int> indexes = vo.TargetEnemyIndexes;

			for (int i = 0; i < indexes.Count; i++) {
				var addTw = charaParts [indexes [i]].AddSkillEffectEnemy (vo.AssetPath, QuestSkillEffectResultType.DefenceBuff, true, vo.RemainTurn, endAction);
				if (addTw != null) {
					addTweens.Add (addTw);
				}
			}

			// キャストモーションのアタッチ
			tweens.Add (charaParts [vo.EnemyIndex].UseSkill (() => {
				addTweens.ForEach (collectionPlay);
			}, endAction));

			total = tweens.Count + addTweens.Count;

			waitDuration = 0.6f;
		}

		void EnemyOffenseDebuff ()
		{
			Action endAction = delegate {
				end++;
			};

			Action<AbstractGoTween> collectionPlay = delegate(AbstractGoTween tw) {
				tw.play ();
				Go.addTween (tw);
			};

			// キャストする
			BCREnemyOffenseDebuff vo = info.GetCastData<BCREnemyOffenseDebuff> ();
			List<string> voicePaths = new List<string> ();

			var studentIds = vo.TargetStudentIds;
			for (int i = 0; i < studentIds.Count; i++) {
				// Each targeted student gets up to two tweens, one on its character parts and one
				// on its HUD parts, plus one collected debuff voice.
				var addTw = charaParts [studentIds [i]].AddSkillEffectEnemy (vo.AssetPath, QuestSkillEffectResultType.OffenseDebuff, false, vo.RemainTurn, endAction);
				if (addTw != null) {
					addTweens.Add (addTw);
				}

				addTw = hudParts [studentIds [i]].AddSkillEffect (QuestSkillEffectResultType.OffenseDebuff, false, vo.RemainTurn, endAction);
				if (addTw != null) {
					addTweens.Add (addTw);
				}
				var target = model.AllStudents.FirstOrDefault (s => s.Id == studentIds [i]);
				voicePaths.Add (target.DecideAcceptedDebuffVoice ());
			}

			// キャストモーションのアタッチ
			tweens.Add (charaParts [vo.EnemyIndex].UseSkill (() => {
				addTweens.ForEach (collectionPlay);
			}, endAction));

			total = tweens.Count + addTweens.Count;

			waitDuration = 0.6f;

			var path = voicePaths.Shuffle().FirstOrDefault();
			SoundManager.PlayVoice(path, ScreenManager.CurrentScreen.CacheKey);
		}

		void EnemyDefenceDebuff ()
		{
			Action endAction = delegate {
				end++;
			};

			Action<AbstractGoTween> collectionPlay = delegate(AbstractGoTween tw) {
				if (tw == null) {
					return;
				}
				tw.play ();
				Go.addTween (tw);
			};

			// キャストする
			BCREnemyDefenceDebuff vo = info.GetCastData<BCREnemyDefenceDebuff> ();
			List<string> voicePaths = new List<string> ();

			var studentIds = vo.TargetStudentIds;

			AbstractGoTween addTw;
			QuestMiniCharacterParts miniParts = null;
			QuestStudentParts studentParts = null;
			StudentCardInfo studentCardInfo = null;

			// Every lookup here is null-checked. A student with no character parts, HUD parts or
			// card info simply contributes fewer tweens or no voice.
			for (int i = 0; i < studentIds.Count; i++) {
				miniParts = charaParts [studentIds [i]];
				if (miniParts != null) {
					addTw = miniParts.AddSkillEffectEnemy (vo.AssetPath, QuestSkillEffectResultType.DefenceDebuff, false, vo.RemainTurn, endAction);
					if (addTw != null) {
						addTweens.Add (addTw);
					}
				}

				studentParts = hudParts [studentIds [i]];
				if (studentParts != null) {
					addTw = studentParts.AddSkillEffect (QuestSkillEffectResultType.DefenceDebuff, false, vo.RemainTurn, endAction);
					if (addTw != null) {
						addTweens.Add (addTw);
					}
				}

				studentCardInfo = model.AllStudents.FirstOrDefault (s => s.Id == studentIds [i]);
				if (studentCardInfo != null) {
					voicePaths.Add (studentCardInfo.DecideAcceptedDebuffVoice ());
				}
			}

			// キャストモーションのアタッチ
			tweens.Add (charaParts [vo.EnemyIndex].UseSkill (() => {
				addTweens.ForEach (collectionPlay);
			}, endAction));

			total = tweens.Count + addTweens.Count;

			// The voice plays only when card info was found for at least one target.
			if (voicePaths.Count > 0) {
				var path = voicePaths.Shuffle().FirstOrDefault();
				SoundManager.PlayVoice(path, ScreenManager.CurrentScreen.CacheKey);
			}

			waitDuration = .6f;
		}

		public override void Clear ()
		{
			base.Clear ();
			// The added tweens are finished and destroyed after the base list, and this list is
			// then nulled like the base one.
			addTweens.ForEach (delegate(AbstractGoTween t) {
				t.CompleteImmediate ();
				t.destroy ();
			});
			addTweens = null;
		}
	}
}

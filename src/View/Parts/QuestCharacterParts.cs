/*
 * Keeps one list of mini character views for a quest, holding students and enemies together and
 * telling them apart by IsEnemy. Indexers find a student by card id and an enemy by its EnemyInfo
 * index, and the update, yokai and clear-animation methods use them to reach a single view.
 * SetStudents and the two ReplaceAll methods create views under the student or enemy parent and
 * append them; a replace first clears and removes only views of its own kind. Show staggers the
 * entry tweens of the chosen views into one flow.
 */
using System;
using System.Collections.Generic;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class QuestCharacterParts : MonoBehaviour
	{
		[SerializeField]
		private Transform miniStudentParent;

		[SerializeField]
		private Transform miniEnemyParent;

		/// <summary>
		/// Students and enemies share this list in insertion order, and Show staggers views in that
		/// order.
		/// </summary>
		private IList<QuestMiniCharacterParts> characters = new List<QuestMiniCharacterParts>();

		public IEnumerable< QuestMiniCharacterParts> Students
		{
			get { return characters.Where(c => !c.IsEnemy); }
		}

		public QuestMiniCharacterParts this[StudentCardInfo info]
		{
			get { return this[info.Id]; }
		}

		/// <summary>
		/// Returns null when no student view has this id.
		/// </summary>
		public QuestMiniCharacterParts this[long id]
		{
			get { return characters.FirstOrDefault(c => !c.IsEnemy && (c.Info as StudentCardInfo).Id == id); }
		}

		public IEnumerable<QuestMiniCharacterParts> Enemies
		{
			get { return characters.Where(c => c.IsEnemy); }
		}

		public QuestMiniCharacterParts this[EnemyInfo info]
		{
			get { return this[info.Index]; }
		}

		/// <summary>
		/// Matches on EnemyInfo.Index, not on position in the list, and returns null when no enemy
		/// has that index.
		/// </summary>
		public QuestMiniCharacterParts this[int index]
		{
			get { return characters.FirstOrDefault(c => c.IsEnemy && (c.Info as EnemyInfo).Index == index); }
		}

		/// <summary>
		/// Null entries are skipped, and every other student is expected to already have a view
		/// from SetStudents or ReplaceAllStudent.
		/// </summary>
		public void UpdateStudents(IEnumerable<StudentCardInfo> students, bool isShowImmediate = false)
		{
			foreach (var student in students)
			{
				if (null == student)
				{
					continue;
				}

				var character = this[student];
				character.UpdateView(student);

				if (isShowImmediate)
				{
					character.ShowImmediate();
				}
			}
		}

		public void UpdateEnemies(IEnumerable<EnemyInfo> enemies, bool isShowImmediate = false)
		{
			foreach (var enemy in enemies)
			{
				var character = this[enemy];
				character.UpdateView(enemy);
				if (isShowImmediate)
				{
					character.ShowImmediate();
				}
			}
		}

		public void SetStudents(IEnumerable<StudentCardInfo> students)
		{
			int index = 0;
			foreach (var student in students)
			{
				// The slot index counts from 0 in enumeration order, and false marks the view as a
				// student.
				QuestMiniCharacterParts character = QuestMiniCharacterParts.Create(miniStudentParent, index++, false);
				character.UpdateView(student);
				characters.Add(character);
			}
		}

		public void ReplaceAllEnemy(IEnumerable<EnemyInfo> enemies, Action<int> clickAction)
		{
			// Walking backwards lets RemoveAt drop an entry without shifting the ones still to be
			// visited.
			for (int i = characters.Count - 1; 0 <= i; i--)
			{
				if (!characters[i].IsEnemy)
				{
					continue;
				}

				characters[i].Clear();
				characters.RemoveAt(i);
			}

			// The sequence is materialized so that its count is known and can be passed to every
			// enemy view as it is created.
			List<EnemyInfo> enemiesList = enemies.ToList();
			for (int i = 0, size = enemiesList.Count; i < size; i++)
			{
				QuestMiniCharacterParts character = QuestMiniCharacterParts.Create(miniEnemyParent, i, true, size, clickAction);
				character.UpdateView(enemiesList[i]);
				characters.Add(character);
			}
		}

		public void ReplaceAllStudent(IEnumerable<StudentCardInfo> students)
		{
			for (int i = characters.Count - 1; 0 <= i; i--)
			{
				if (characters[i].IsEnemy)
				{
					continue;
				}

				characters[i].Clear();
				characters.RemoveAt(i);
			}

			int index = 0;
			foreach (var student in students)
			{
				QuestMiniCharacterParts character = QuestMiniCharacterParts.Create(miniStudentParent, index++, false);
				character.UpdateView(student);
				characters.Add(character);
			}
		}

		public void UpdateAttackTarget(int attackTargetIndex)
		{
			for (int i = characters.Count - 1; 0 <= i; i--)
			{
				if (!characters[i].IsEnemy)
				{
					continue;
				}

				// Every enemy view gets the same target index and decides for itself whether to
				// show the icon.
				characters[i].UpdateTargetIcon(attackTargetIndex);
			}
		}

		public void SelectYokai(StudentCardInfo studentInfo, YokaiCardInfo yokaiInfo)
		{
			this[studentInfo].ShowYokai(yokaiInfo);
		}

		public void UnselectYokai(StudentCardInfo studentInfo)
		{
			this[studentInfo].HideYokai();
		}

		public void UnselectYokai()
		{
			for (int i = characters.Count - 1; 0 <= i; i--)
			{
				if (characters[i].IsEnemy)
				{
					continue;
				}

				characters[i].HideYokai();
			}
		}

		/// <summary>
		/// キャラクターの表示.
		/// </summary>
		/// <param name="predicate">表示条件</param>
		/// <param name="endCallback">キャラクターの表示完了</param>
		public AbstractGoTween Show(Predicate<QuestMiniCharacterParts> predicate, Action endCallback)
		{
			// The collection fires endCallback once, when the whole flow completes.
			var allTweens = new GoTweenCollectionConfig()
				.setId(1)
				.onComplete( tw => endCallback.SafeInvoke() );

			var flow = new GoTweenFlow(allTweens);
			int index = 0;
			for (int i = 0; i < characters.Count; i++)
			{
				// A null predicate shows every character.
				if ((null != predicate) && !predicate(characters[i]))
				{
					continue;
				}

				// Only characters that are shown advance the index, so their starts fall at 0, 0.2
				// and 0.4 seconds; for example, the third shown view starts at 0.4 s.
				flow.insert(0.2f * index++, characters[i].Show());
			}

			return flow;
		}

		public void PlayMiniCharacterClearAnimation(IEnumerable<StudentCardInfo> mainStudents)
		{
			// Six shuffled values from 0 to 5 are popped once each, which gives distinct delays of
			// 0 to 0.5 s in steps of 0.1 s.
			var randoms = new Stack<float>(new List<float> {0, 1, 2, 3, 4, 5}.Shuffle());
			foreach (var student in mainStudents)
			{
				// Null or dead students, and students without a view, are skipped and do not use
				// up a delay.
				if ((null == student) || student.IsDead)
				{
					continue;
				}

				QuestMiniCharacterParts characterParts = this[student];
				if (null == characterParts)
				{
					continue;
				}

				characterParts.GameClear(randoms.Pop() * 0.1f, student.IsJumpWhenClear);
			}
		}

		public void Clear()
		{
			// Each view is released before the list is emptied.
			characters.ForEach( c =>
			{
				c.Clear();
			} );

			characters.Clear();
		}
	}
}

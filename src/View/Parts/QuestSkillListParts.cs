/*
 * Fills a fixed set of skill rows from a card's skills and sizes the root to fit. Initialize walks
 * info.Skills by index across parallel arrays of roots, icons, names, levels, TP texts and
 * descriptions. info.Skills therefore must not be longer than those arrays. Null entries hide
 * their row, and the TP row is shown only for a StudentCardInfo. CalcHeight then sums the active
 * rows, and Height reports the root height that results.
 */
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// スキル一覧パーツ
	/// </summary>
	public class QuestSkillListParts : MonoBehaviour
	{

		/// <summary>VerticalLayoutGroup</summary>
		[SerializeField]
		private VerticalLayoutGroup verticalLayout = null;

		/// <summary>根</summary>
		[SerializeField]
		private RectTransform root = null;

		/// <summary>ルート一覧</summary>
		[SerializeField]
		private RectTransform[] skillRoots = null;

		/// <summary>アイコン一覧</summary>
		[SerializeField]
		private Image[] skillIcons = null;

		/// <summary>スキル名一覧</summary>
		[SerializeField]
		private BasicText[] skillNames = null;

		/// <summary>スキルレベル一覧</summary>
		[SerializeField]
		private BasicText[] skillLevels = null;

		/// <summary>使用TP一覧</summary>
		[SerializeField]
		private BasicText[] skillUseTps = null;

		/// <summary>スキルの説明一覧</summary>
		[SerializeField]
		private BasicText[] skillDescriptions = null;

		/// <summary>高さ</summary>
		public float Height
		{
			get { return root.sizeDelta.y; }
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="info">Info.</param>
		public void Initialize(IQuestCardInfo info)
		{
			var isStudent = info is StudentCardInfo;

			// Rows whose index is at or beyond Skills.Length are not touched and keep their
			// previous state.
			for (int i = 0; i < info.Skills.Length; i++)
			{
				var skillInfo = info.Skills[i];
				if (skillInfo == null)
				{
					skillRoots[i].gameObject.SetActive(false);
					continue;
				}

				skillRoots[i].gameObject.SetActive(true);
				skillNames[i].text = skillInfo.Name;
				skillLevels[i].text = skillInfo.Lv.ToString();
				skillDescriptions[i].text = skillInfo.Description;
				// Toggles the TP text's parent object, so the whole TP row is hidden for cards
				// that are not students.
				skillUseTps[i].rectTransform.parent.gameObject.SetActive(isStudent);
				if (isStudent)
				{
					skillUseTps[i].text = skillInfo.UseSp.ToString();
				}
				skillIcons[i].sprite = ResourceManager.GetSync<Sprite>(skillInfo.IconAssetPath, ScreenManager.CurrentScreen.CacheKey);
			}

			// The height is set only after every row has been toggled, because CalcHeight reads
			// activeSelf.
			root.sizeDelta = new Vector2(root.sizeDelta.x, CalcHeight());
		}

		/// <summary>
		/// 高さを計算
		/// </summary>
		/// <returns>The height.</returns>
		private float CalcHeight()
		{
			float height = verticalLayout.padding.top + verticalLayout.padding.bottom;
			for (int i = 0; i < skillRoots.Length; i++)
			{
				if (!skillRoots[i].gameObject.activeSelf)
				{
					continue;
				}
				// Each active row adds its own height plus one spacing, and the last extra spacing
				// is removed below.
				height += skillRoots[i].sizeDelta.y + verticalLayout.spacing;
			}
			// Example: padding 10 + 10, active rows 100 and 80, spacing 5 gives 20 + 105 + 85 − 5
			// = 200. With no active rows the result is padding minus spacing.
			return height - verticalLayout.spacing;
		}
	}
}

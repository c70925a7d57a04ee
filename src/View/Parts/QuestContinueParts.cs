/*
 * Copies a continue offer's gained item count and coin count into two text labels.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class QuestContinueParts : MonoBehaviour
	{
		[SerializeField]
		private BasicText gainItemCount;

		[SerializeField]
		private BasicText coinCount;

		public void Initialize(ContinueInfo continueInfo)
		{
			gainItemCount.text = continueInfo.GainedItemCount;
			coinCount.text = continueInfo.MoneyCount;
		}
	}
}

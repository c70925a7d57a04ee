/*
 * Fills a gacha confirm panel with the message, the held amount and the resource icon. It shows
 * the attention line only for gacha-point draws, then sets its own height to fit the text.
 */
using Product.UI.Component;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	public class GachaExecuteConfirmParts : MonoBehaviour
	{
		[SerializeField]
		private BasicText confirmText;

		[SerializeField]
		private Image resourceIcon;

		[SerializeField]
		private BasicText possessionText;

		[SerializeField]
		private BasicText attentionText;

		public float Height
		{
			get
			{
				if (attentionText.gameObject.activeSelf)
				{
					// Example: a confirm height of 60 and an attention height of 40 give 60+40+110
					// = 210; without attention the result is 60+82 = 142.
					return confirmText.preferredHeight + attentionText.preferredHeight + 110f;
				}
				return confirmText.preferredHeight + 82f;
			}
		}

		public void Initialize(Product.View.Model.GachaInfo info, bool oneTime)
		{
			confirmText.text = info.GetConfirmMessage(oneTime);
			possessionText.text = info.HasAmount.ToString();
			resourceIcon.sprite = ResourceManager.GetSync<Sprite>(info.ResourceType.ToIconPath(), ScreenManager.CurrentScreen.CacheKey);
			attentionText.gameObject.SetActive(info.ResourceType == Product.DM.ResourceType.GachaPoint);
			// Height is read after the attention line's active state is set, so the padding
			// matches the resource type.
			Vector2 sizeDelta = (base.transform as RectTransform).sizeDelta;
			sizeDelta.y = Height;
			(base.transform as RectTransform).sizeDelta = sizeDelta;
		}
	}
}

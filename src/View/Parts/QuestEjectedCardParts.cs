/*
 * Shows one ejected yokai card in a quest row. It is created from a resource-managed object and
 * placed by its card index, and its moves are half-second tweens. Its tap handlers change with the
 * mode: normal mode opens a status popup on long tap, and attack mode hands the card to the click
 * action. Hide slides the card off to the right, and then Clear stops the looping trust blink and
 * returns the object to the recycle pool.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	public class QuestEjectedCardParts : MonoBehaviour
	{
		[SerializeField]
		private BasicButton button;

		[SerializeField]
		private Image cardSelected;

		[SerializeField]
		private CardSmallParts cardParts;

		[SerializeField]
		private Image attributeImage;
		
		[SerializeField]
		private Image attributeFrameImage;	

		[SerializeField]
		private Image trustIcon;

		private YokaiCardInfo info;
		private Action<YokaiCardInfo> clickAction;

		/// <summary>
		/// Slot n rests at x = 64 + 76n, so index 2 sits at 216; HidePosition is one step to the
		/// left of slot 0.
		/// </summary>
		private static readonly Vector3 HidePosition = new Vector3(-64.0f, 160.0f, 0.0f);
		private static readonly Vector3 RightHidePosition = new Vector3(704.0f, 160.0f, 0.0f);
		private static readonly Vector3 FirstAddPosition = new Vector3(64.0f, 160.0f, 0.0f);
		private static readonly Vector3 IndexStepPosition = new Vector3(76.0f, 0.0f, 0.0f);
		/// <summary>
		/// Attack mode adds 52.5 per index, so index 2 moves to 64 + 152 + 105 = 321.
		/// </summary>
		private static readonly Vector3 IndexStepPositionForAttack = new Vector3(52.5f, 0.0f, 0.0f);
		private AbstractGoTween trustBlinkTween;

		public QuestEjectedCardParts()
		{
		}

		public YokaiCardInfo Info
		{
			get { return info; }
		}

		public Sprite YokaiSprite
		{
			get { return cardParts.Card.sprite; }
		}

		public void OnClick()
		{
			clickAction.SafeInvoke(info);
		}

		public void OnLongTap()
		{
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton,
				new QuestCardStatusContent(info),
				new QuestSkillListContent(info)
			);
		}
		
		public static QuestEjectedCardParts Create(Transform parent, YokaiCardInfo info, bool firstHide, Action<YokaiCardInfo> clickAction)
		{
			// The returned object is configured in place, and Clear later hands it back through
			// ReturnRecyclePool.
			GameObject prefab = ResourceManager.GetSync<GameObject>("Parts/QuestEjectedCardParts",
				ScreenManager.CurrentScreen.CacheKey);
			prefab.transform.SetParent(parent);
			prefab.transform.SetAsFirstSibling();
			prefab.transform.localScale = Vector3.one;
			prefab.transform.localRotation = Quaternion.identity;
			// With firstHide the card starts at HidePosition, so a later Show slides it into its
			// slot; otherwise it appears in its slot at once.
			prefab.transform.localPosition = firstHide ? HidePosition : FirstAddPosition + IndexStepPosition * info.Index;

			QuestEjectedCardParts parts = prefab.GetComponent<QuestEjectedCardParts>();
			parts.clickAction = clickAction;
			parts.UpdateView(info);
			return parts;
		}

		public void ToggleSelected(bool selected)
		{
			cardSelected.gameObject.SetActive(selected);
		}

		public void Clear()
		{
			// The blink chain repeats forever, so it has to be destroyed before the object goes
			// back to the pool.
			if (null != trustBlinkTween)
			{
				trustBlinkTween.destroy();
			}

			trustBlinkTween = null;
			clickAction = null;
			ResourceManager.ReturnRecyclePool(gameObject);
		}

		public AbstractGoTween Show()
		{
			return transform.LocalMoveTo(FirstAddPosition + (IndexStepPosition * info.Index),
				0.5f, GoEaseType.QuartInOut);
		}

		public AbstractGoTween Hide()
		{
			// Clear runs when the move completes, so the card is pooled after Hide.
			return transform.LocalMoveTo(RightHidePosition, 0.5f, GoEaseType.QuartInOut, tw => Clear());
		}

		public AbstractGoTween ToggleMode(bool attackMode)
		{
			Vector3 position;
			if (attackMode)
			{
				button.ClickHandler.AddListener(OnClick);
				button.LongTapHandler.RemoveAllListeners();
				position = FirstAddPosition + (IndexStepPosition *  info.Index) + (IndexStepPositionForAttack * info.Index);
			}
			else
			{
				button.ClickHandler.RemoveAllListeners();
				button.LongTapHandler.AddListener(OnLongTap);
				position = FirstAddPosition + (IndexStepPosition * info.Index);
			}

			return transform.LocalMoveTo(position, 0.5f, GoEaseType.QuartInOut);
		}

		private void UpdateView(YokaiCardInfo info)
		{
			this.info = info;

			// Resets to normal mode: both handlers are cleared, only long tap is wired, and the
			// card is shown unselected.
			button.ClickHandler.RemoveAllListeners();
			button.LongTapHandler.RemoveAllListeners();
			button.LongTapHandler.AddListener(OnLongTap);

			cardParts.Setup(info.CardAssetPath, info.Rarity, info.IsEvolution, false);
			attributeImage.sprite = ResourceManager.GetSync<Sprite>(info.AttackType.ToIconPath(), ScreenManager.CurrentScreen.CacheKey);
			attributeFrameImage.color = info.AttackType.GetFrameColor();
			trustIcon.gameObject.SetActive(info.HasIntimacy);
			if (info.HasIntimacy)
			{
				PlayTrustIconAnimation();
			}

			cardSelected.gameObject.SetActive(false);
		}

		/// <summary>
		/// 絆アイコンの点滅アニメーション
		/// </summary>
		private void PlayTrustIconAnimation()
		{
			// Alpha is set to the low end before the chain starts, so the first fade does not
			// jump.
			trustIcon.color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
			float duration = 0.4f;

			// Each cycle fades from 0.3 to 1 over 0.4 s, waits 0.5 s and fades back over 0.4 s,
			// which makes 1.3 s; iterations of -1 repeat it until it is destroyed.
			GoTweenChain chain = new GoTweenChain(new GoTweenCollectionConfig().setId(1).setIterations(-1))
				.append(trustIcon.FadeFromTo(0.3f, 1.0f, duration, 0f, GoEaseType.Linear))
				.appendDelay(0.5f)
				.append(trustIcon.FadeFromTo(1.0f, 0.3f, duration, 0f, GoEaseType.Linear));

			trustBlinkTween = chain;
			trustBlinkTween.play();
		}
	}
}

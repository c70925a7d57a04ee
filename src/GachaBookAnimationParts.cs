/*
 * Plays a gacha book animation that shows one page per acquired card in queue order, then closes
 * the book and reports the end. Initialize builds and queues a page for each acquired entry that
 * has a card, under the normal or premium root, and hides the book. Open plays the matching show
 * state. OnShowAnimEnd starts the first page. Each page's hide-end moves the current page into
 * consumePages and dequeues the next one. When the queue is empty or skip was taken, the hide
 * state plays, and OnHideAnimEnd invokes the end callback. Clear returns the consumed pages to the
 * recycle pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaBookAnimationParts : MonoBehaviour
{
	private static readonly string ShowNormalBookAnimStateName = "Gacha_Normal_Start";

	private static readonly string HideNormalBookAnimStateName = "Gacha_Normal_End";

	private static readonly string ShowPremiumBookAnimStateName = "Gacha_Premium_Start";

	private static readonly string HidePremiumBookAnimStateName = "Gacha_Premium_End";

	[SerializeField]
	private Transform pageNormalRoot;

	[SerializeField]
	private Transform pagePremiumRoot;

	[SerializeField]
	private Image[] bookLefts;

	[SerializeField]
	private Animator bookController;

	[SerializeField]
	private Product.UI.Component.BasicButton skipButton;

	private void Awake()
	{
		// The editor wired the skip button to OnClickSkip.
		skipButton.ClickHandler.AddListener(OnClickSkip);
	}

	private Queue<GachaPageAnimationParts> pages = new Queue<GachaPageAnimationParts>();

	private List<GameObject> consumePages = new List<GameObject>();

	private GachaPageAnimationParts currentPage;

	private bool isPremium;

	private bool isSkip;

	private Action onEnd;

	public void Initialize(Product.View.Model.GachaExecuteInfo info, bool isPremium, Action onEnd)
	{
		this.onEnd = onEnd;
		this.isPremium = isPremium;
		Transform transform = (isPremium ? pagePremiumRoot : pageNormalRoot);
		// Entries with a null Card are dropped, so the index given to each page is its position in
		// this filtered array, not in info.Acquired.
		Product.View.Model.GachaAcquiredInfo[] array = IEnumerableExtensions.ToArray(IEnumerableExtensions.Where(info.Acquired, (Product.View.Model.GachaAcquiredInfo a) => a.Card != null));
		for (int i = 0; i < array.Length; i++)
		{
			// Each page is a pooled instance fetched under the current screen's cache key; Clear
			// is what returns it once it has been consumed.
			GameObject sync = Product.ResourceManager.GetSync<GameObject>("anim_gacha|Page", Product.View.ScreenManager.CurrentScreen.CacheKey);
			sync.transform.SetParent(transform);
			sync.transform.localPosition = Vector3.zero;
			sync.transform.localRotation = Quaternion.identity;
			sync.transform.localScale = Vector3.one;
			// Each new page goes to the front of the sibling order, so page 0 ends up last and is
			// drawn above the later pages.
			sync.transform.SetAsFirstSibling();
			GachaPageAnimationParts component = sync.GetComponent<GachaPageAnimationParts>();
			component.Initialize(i, array[i], ShowNextPage, OnPageShowEnd, OnPageHideEnd);
			pages.Enqueue(component);
		}
		// The book stays inactive until Open is called.
		base.gameObject.SetActive(value: false);
	}

	public void Open()
	{
		base.gameObject.SetActive(value: true);
		bookController.Play(isPremium ? ShowPremiumBookAnimStateName : ShowNormalBookAnimStateName, 0, 0f);
	}

	public void Clear()
	{
		for (int i = 0; i < consumePages.Count; i++)
		{
			Product.ResourceManager.ReturnRecyclePool(consumePages[i]);
		}
		consumePages.Clear();
	}

	private void ShowNextPage()
	{
		// The page advances only when it has been shown, it reports it can advance, and skip has
		// not been taken yet.
		if (!(currentPage == null) && currentPage.IsAbleToNext && !isSkip)
		{
			currentPage.Hide();
			// Resets the left-page images to white straight away, rather than waiting for the
			// page's own show-end callback.
			OnPageShowEnd();
		}
	}

	private void OnPageShowEnd()
	{
		for (int i = 0; i < bookLefts.Length; i++)
		{
			bookLefts[i].color = Color.white;
		}
	}

	private void OnPageHideEnd()
	{
		if (currentPage != null)
		{
			currentPage.gameObject.SetActive(value: false);
			consumePages.Add(currentPage.gameObject);
		}
		// With skip taken, any pages still queued are never shown and the book closes right after
		// the current page hides.
		if (pages.Count == 0 || isSkip)
		{
			bookController.Play(isPremium ? HidePremiumBookAnimStateName : HideNormalBookAnimStateName, 0, 0f);
			// currentPage is still null here only if no page was ever dequeued, that is, when
			// there were no card entries; only then do the left images fade their alpha from 0 to
			// 1.
			if (currentPage == null)
			{
				AbstractGoTween fadeTween = UIAnimationExtentions.ValueFromTo(this, 0f, 1f, 11f / 30f, 7f / 30f, delegate(float alpha)
				{
					for (int i = 0; i < bookLefts.Length; i++)
					{
						Color color = bookLefts[i].color;
						color.a = alpha;
						bookLefts[i].color = color;
					}
				}, GoEaseType.Linear, null);
				fadeTween.autoRemoveOnComplete = true;
				fadeTween.play();
				Go.addTween(fadeTween);
			}
		}
		else
		{
			// The next page becomes current before Show, so its callbacks act on it.
			currentPage = pages.Dequeue();
			currentPage.Show();
		}
	}

	public void OnShowAnimEnd()
	{
		// Reuses the page-hide path to start the first page; with an empty queue this closes the
		// book at once.
		OnPageHideEnd();
	}

	public void OnHideAnimEnd()
	{
		onEnd.SafeInvoke();
	}

	public void PlaySe(string path)
	{
		Product.View.SoundManager.PlaySe(path, Product.View.ScreenManager.CurrentScreen.CacheKey);
	}

	public void OnClickSkip()
	{
		if (!(currentPage == null) && currentPage.IsAbleToNext && !isSkip)
		{
			ShowNextPage();
			// isSkip is set after ShowNextPage because ShowNextPage refuses to run once isSkip is
			// true.
			isSkip = true;
		}
	}
}

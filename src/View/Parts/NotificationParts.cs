/*
 * Notice detail view: a fixed-size list holding exactly one cell, the body text, plus an optional
 * banner. Initialize sets the text area's parent height, builds a provider that creates and
 * measures the body object at once, and populates the list a frame later. It initializes the
 * banner only when banner info is given. Clear pools the body object and detaches the provider, so
 * it must follow Initialize because it casts the current provider.
 */
using Product.UI.Component;
using Product.View.Model;
using System;
using System.Collections;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
	/// **************************************************************************
	/// [Class-Name]	お知らせ内容用のパーツ
	/// [Summary]		本文の文章量に合わせて画面サイズが変わるようにした
	/// [CreateDate]	2017/06/06
	/// **************************************************************************
	/// [History] 初期作成
	/// </summary>
	public class NotificationParts : MonoBehaviour
	{
		/// <summary>
		/// 詳細文章を入れる固定長リストのセルを管理してくれるやつ
		/// </summary>
		private class CellProvider : ICellProvider
		{
			private readonly Vector2 size;
			private NotificationDescriptionParts descriptionParts;

			/// <summary>
			/// 文章が変わったらDestroyして作り直した方がいいかもなんだけど
			/// 文章のstring渡すのも美しくないしボタンのないポップアップを
			/// 作るのも大変なためこの設計である。
			/// </summary>
			/// <param name="description">本文</param>
			public CellProvider(string description)
			{
				// 本文用のテキストを設置するオブジェクトを生成しリストの子にする
				this.descriptionParts = ResourceManager.GetSync<GameObject>(
					"Parts/Notification/NotificationDescriptionParts",
					ScreenManager.CurrentScreen.CacheKey).GetComponent<NotificationDescriptionParts>();
				// Parenting under the Prewarm layer with worldPositionStays false lets the text be
				// measured at unit scale before the list requests it as a cell.
				this.descriptionParts.CachedRectTransform.SetParent(ScreenManager.GetParent(ScreenRoot.Prewarm), false);
				// SetParentすると非アクティブになるので表示する
				this.descriptionParts.gameObject.SetActive(true);
				this.descriptionParts.CachedRectTransform.localScale = Vector3.one;
				// The cell is 380 wide and as tall as the measured text; a body measuring 612
				// gives a 380 by 612 cell.
				this.size = new Vector2(380f, this.descriptionParts.Initialize(description));
			}

			/// <summary>
			/// 要素数を返す(本文は1つしかない)
			/// </summary>
			public int Len
			{
				get
				{
					return 1;
				}
			}

			/// <summary>
			/// 本文のオブジェのサイズを返す
			/// </summary>
			public Vector2 Size
			{
				get
				{
					return this.size;
				}
			}

			/// <summary>
			/// 本文オブジェを投げる
			/// </summary>
			/// <param name="index">今回は参照しない</param>
			/// <returns></returns>
			public RectTransform GetCell(int index)
			{
				// 本文取る用のIndexしか来ないと思うけど一応
				if (index < 0 || this.Len <= index)
				{
					return null;
				}
				// Every valid request returns the same object, since index 0 is the only one in
				// range.
				return this.descriptionParts.CachedRectTransform;
			}

			/// <summary>
			/// 返却時の処理
			/// </summary>
			/// <param name="cell"></param>
			public void ReturnCell(GameObject cell)
			{
			}

			/// <summary>
			/// 本文用に生成したオブジェクトを返却処理
			/// </summary>
			public void Clear()
			{
				// The body object goes back to the pool here and not in ReturnCell, which does
				// nothing, so it lives until Clear.
				ResourceManager.ReturnRecyclePool(this.descriptionParts.gameObject);
			}
		}

		[SerializeField]
		private TransitionalBannerParts banner;
		[SerializeField]
		private BasicFixedSizeList descriptionArea;

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="description"></param>
		/// <param name="bannerInfo"></param>
		/// <param name="closeAction"></param>
		public void Initialize(string description, BannerInfo bannerInfo, Action closeAction)
		{
			bool isActiveBanner = (bannerInfo != null);
			RectTransform nReturnSesize = this.descriptionArea.transform.parent as RectTransform;
			// With a banner the text area is 442 high, without one 568; the width is left as it
			// is.
			nReturnSesize.sizeDelta = new Vector2(nReturnSesize.sizeDelta.x, isActiveBanner ? 442 : 568);
			// 本文を表示
			this.descriptionArea.Provider = new CellProvider(description);
			this.StartCoroutine(ShowDescription());
			// バナーがActiveじゃなかったら処理しない
			if (! isActiveBanner)
			{
				return;
			}
			// The banner is laid out at 300 by 100 and receives closeAction. When there is no
			// banner, closeAction goes unused.
			this.banner.Initialize(bannerInfo, new Vector2
			{
				x = 300f,
				y = 100f,
			}, closeAction);
		}

		/// <summary>
		/// 本文用オブジェクトの返却処理
		/// </summary>
		public void Clear()
		{
			// 本文用オブジェクトを返却
			(this.descriptionArea.Provider as CellProvider).Clear();
			this.descriptionArea.Provider = null;
		}

		/// <summary>
		/// 配置していると重くなっちゃうので
		/// </summary>
		/// <returns></returns>
		private IEnumerator ShowDescription()
		{
			// One frame passes before the single cell is placed, after the provider has already
			// measured the text.
			yield return null;
			this.descriptionArea.Populate(0);
		}
	}
}

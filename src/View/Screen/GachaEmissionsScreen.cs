/*
 * Lists gacha emission rates. The Preloader fetches the common bundles, the album background, the
 * new badge and the art of every card across all rate groups, and keeps the GachaRateInfo array.
 * On pre-activation a CellProvider flattens that array into a single row list, each rate group
 * followed by its cards, and the list is populated one frame later. Rows become
 * GachaRateInfoParts, with card rows taking their group's total winning ratio. The back button
 * returns to the previous screen, and deactivation clears the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Parts;
using Product.View.Model;
using Product.View.Scene;

namespace Product.View.Screen
{
	/// <summary>ガチャ：排出率画面
	/// </summary>
	public class GachaEmissionsScreen : BaseScreen
	{
		public class Preloader : IPreload
		{
			private int total;
			private int count;

			public Preloader(GachaRateInfo[] rateInfos)
			{
				Infos = rateInfos;
			}

			public bool Done { get { return total == count; } }
			public GachaRateInfo[] Infos { get; private set; }
			
			public void Load()
			{
				total = 4;
				count = 0;

				ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync<Texture2D>("bg001|album_bg", ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});

				ResourceManager.LoadAsync<GameObject>("anim_new|newBadge", ResourceCacheKey.Gacha, delegate(string path) {
                    ++count;
				});

				// Cards shared by several rate groups are loaded only once. total grows by the
				// number of distinct paths, matching one callback per path.
				var groupedItems = new HashSet<string>();
				for (int i = 0; i < Infos.Length; ++i)
				{
				    var cards = Infos[i].Cards;
                    for (int j = 0; j < cards.Length; ++j)
                    {
                        groupedItems.Add(cards[j].AssetPath);
                    }
				}
			    total += groupedItems.Count;

				ResourceManager.LoadAsync(groupedItems.ToArray(), ResourceCacheKey.Gacha, delegate(string path) {
					++count;
				});
			}
		}

		[SerializeField] private BasicFixedSizeList list;

		[SerializeField] private BasicButton backButton;

		// The editor wired the back button to OnClickBackButton.
		void Awake() { backButton.ClickHandler.AddListener(OnClickBackButton); }

        public override void OnPreactive()
		{
			base.OnPreactive();
			Initialize((Preload as Preloader).Infos);

			ScreenManager.AddBackground("bg001|album_bg", CacheKey);
		}

		public override void OnDisactive()
		{
			base.OnDisactive();
			// Clearing on deactivation hands the row parts back through ReturnCell.
			Reset();
		}

		//============================================================

		public void OnClickBackButton()
		{
			ScreenManager.BackScreen();
		}

		//============================================================

		private void Initialize(GachaRateInfo[] infos)
		{
			list.Provider = new CellProvider(infos);
			// The coroutine delays Populate by one frame instead of running it inside OnPreactive.
			StartCoroutine(WaitOneFrame());
		}

		IEnumerator WaitOneFrame()
		{
			yield return null;
			list.Populate();
		}

		void Reset()
		{
			list.Clear();
		}

		//============================================================
		private class CellProvider : ICellProvider
		{
			private static readonly Vector2 CellSize = new Vector2(544.0f, 126.0f);
			private static readonly System.Type RateType = typeof(GachaRateInfo);

			private GachaRateInfoCell[] infos;
			private int len;

			public CellProvider(GachaRateInfo[] infos)
			{
				// There is one header row per group plus one row per card. For example, groups
				// with 3 and 2 cards give len = 2 + 5 = 7, laid out as a header, 3 cards, a header
				// and 2 cards.
				len = infos.Length + infos.Select(info => info.Cards.Length).Sum();
			    this.infos = new GachaRateInfoCell[len];
				var j = 0;
				for(int i = 0; i < infos.Length; ++i)
				{
					this.infos[j++] = infos[i];
					for(int k = 0, Length = infos[i].Cards.Length; k < Length; ++k)
					{
						this.infos[j++] = infos[i].Cards[k];
					}
				}
			}
			public int Len { get { return len; } }
			public Vector2 Size { get { return CellSize; } }
			
			public RectTransform GetCell(int index)
			{
				if(index < 0 || Len <= index)
				{
					return null;
				}

				var parts = ResourceManager.GetSync<GameObject>("parts/Gacha/RateInfoParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<GachaRateInfoParts>();
				// An exact type comparison decides whether the row is a group header or a card.
				if (infos[index].GetType() == RateType) {
					parts.Initialize(infos[index] as GachaRateInfo);
				}
				else {
					var emission = infos[index] as GachaEmissionInfo;
					var parentRate = 0; // このアイテムの親から排出率を探す
					// This walks back from a card row to the nearest header. In the 7-row example,
					// index 5 stops at index 4 and uses that group's TotalWinningRatio. parentRate
					// stays 0 if no header lies before the row.
					while (0 < index) {
						if (infos[--index].GetType() == RateType)
						{
							parentRate = (infos[index] as GachaRateInfo).TotalWinningRatio;
							break;
						}
					}
					parts.Initialize(parentRate, emission);
				}

				return parts.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				// Cells are reset before they return to the recycle pool.
				cell.GetComponent<GachaRateInfoParts>().Clear();
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}

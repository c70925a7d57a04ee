/*
 * Shows the player's purchased and free currency totals above a scrollable history list. The
 * Preloader loads the background and fetches the history, and finishes once both callbacks have
 * counted. OnPreactive then fills the totals and gives the history to a fixed-size list whose rows
 * are built on demand and returned to the recycle pool.
 */
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Product.View.Screen
{
	public class MenuMoneyHistoryScreen : BaseScreen {
		[SerializeField] private BasicText moneyText;									// 購入ダイヤ
		[SerializeField] private BasicText freeMoneyText;								// フリーダイヤ
		[SerializeField] private BasicFixedSizeList historyList;						// 履歴リスト
		private MoneyHistoryModel model;

		public class Preloader : IPreload
		{
			private int count;
			private int total;

			public bool Done {
				get {
					return this.count == this.total;
				}
			}

			public MoneyHistoryModel Model {
				get;
				private set;
			}

			public void Load()
			{
				this.count = 0;
				// Two steps: the background texture and the history fetch.
				this.total = 2;
				ResourceManager.LoadAsync<Texture>("bg001|album_bg", ScreenManager.CurrentScreen.CacheKey, (_) => {
					this.count++;
				});
				// The model is created before the history request, so Model exists as soon as Load
				// returns.
				this.Model = new MoneyHistoryModel();
				this.Model.GetMoneyHistory(() => {
					this.count++;
				});
			}
		}

		public override void OnPreactive()
		{
			ScreenManager.AddBackground("bg001|album_bg", this.CacheKey);
			this.model = (this.Preload as Preloader).Model;
			this.historyList.Provider = new CellProvider(this.model.Histories);
			this.InitializeSummary();
			this.InitializeHistroy();
		} 

		public override void OnDisactive()
		{
			this.historyList.Clear();
		}

		private void InitializeSummary() {
			this.moneyText.text = this.model.PurchasedMoney;
			this.freeMoneyText.text = this.model.FreeMoney;
		}
		
		private void InitializeHistroy() {
			StartCoroutine(this.PopulateList());
		}

		private IEnumerator PopulateList() {
			// The list is cleared and populated one frame after activation.
			yield return null;
			this.historyList.Clear();
			this.historyList.Populate(0);
		}

		private class CellProvider : ICellProvider
		{
			private readonly List<MoneyHistoryInfo> histories;
			/// <summary>
			/// Every history row has this fixed size.
			/// </summary>
			private readonly Vector2 size = new Vector2 (546f, 108f);

			public CellProvider(List<MoneyHistoryInfo> histories)
			{
				this.histories = histories;
			}

			public int Len { get { return histories.Count; } }

			public Vector2 Size { get {return this.size; } }

	        public RectTransform GetCell(int index)
			{
				// Returns null for an index outside the history list.
				if (index < 0 || this.Len <= index)
				{
					return null;
				}

				var cellObj = ResourceManager.GetSync<GameObject>("Parts/Menu/MenuMoneyHistoryParts", ScreenManager.CurrentScreen.CacheKey);
				var cell = cellObj.GetComponent<MenuMoneyHistoryParts>();
				cell.Initialize(this.histories[index]);
				return cell.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}

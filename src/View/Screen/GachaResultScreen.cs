/*
 * Shows the outcome of a gacha draw: the points gained, a grid of acquired entries, and a notice
 * when some went to the present box. Its Preloader loads nothing and only carries the result plus
 * the category and gacha id to return to. A white flash created in Awake plays on activation along
 * with a jingle. Long-tapping a grid cell opens a popup with card status and skills, and OK moves
 * back to the gacha scene at the stored category and id.
 */
using UnityEngine;
using Model = Product.View.Model;
using Product.UI.Component;
using Product.View.Parts;
using Product.View.Scene;

namespace Product.View.Screen
{
	/// <summary>ガチャ：リザルト画面
	/// </summary>
	public class GachaResultScreen : BaseScreen
	{
		public class Preloader : IPreload
		{
			private int total;
			private int count;

			public Preloader(Model.GachaCategory backCategory, int backGachaId, Model.GachaExecuteInfo result)
			{
				BackCategory = backCategory;
				BackGachaId = backGachaId;
				Result = result;
			}

			public bool Done { get { return total == count; } }
			public Model.GachaCategory BackCategory { get; private set; }
			public int BackGachaId { get; private set; }
			public Model.GachaExecuteInfo Result { get; private set; }

			/// <summary>
			/// With nothing loaded, total and count both stay zero, so Done is true from the start.
			/// </summary>
			public void Load() {}
		}

		#region Inspector
		[SerializeField] private BasicText gainedEnishiPointText;
		[SerializeField] private BasicFixedSizeList resultList;
		[SerializeField] private GameObject attentionText;
		[SerializeField] private BasicButton okButton;
		#endregion Inspector

		private Model.GachaCategory backCategory;
		private int backGachaId;

		// 演出用
		private FlashScreenParts flashParts;

		private void Awake()
		{
			// The editor wired the OK button to OnClickOk.
			okButton.ClickHandler.AddListener(OnClickOk);
			// The flash fades white from full to zero alpha over 1 s on the Effect root. Its
			// completion callback clears it and sets the field to null, so OnActive plays it only
			// while it still exists.
			flashParts = FlashScreenParts.Show(CacheKey, new Color(1.0f, 1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f, GoEaseType.QuartOut, delegate() {
				flashParts.Clear();
				flashParts = null;
			}, 2, ScreenRoot.Effect);
		}

		public override void OnPreactive()
		{
			base.OnPreactive();

			ScreenManager.ShowHeader();
			ScreenManager.ShowFooter();

			SoundManager.PlayBgm("common_sound|bgm_common_title_001", ResourceCacheKey.Common);

			var preloader = Preload as Preloader;

			// The back target is kept in fields for OnClickOk to pass to
			// GachaScene.CreateSceneParam.
			backCategory = preloader.BackCategory;
			backGachaId = preloader.BackGachaId;

			Initialize(preloader.Result);

			ScreenManager.AddBackground("bg001|album_bg", CacheKey);
		}

		public override void OnActive()
		{
			base.OnActive();

			if(flashParts != null)
			{
				flashParts.Play();
			}
			
			SoundManager.PlaySe("gacha_sound|jingle_gacha_001", CacheKey, false);
		}

		public override void OnDisactive()
		{
			base.OnDisactive();

			// The jingle started in OnActive is stopped on leaving, and the list cells go back to
			// the pool.
			SoundManager.StopSe("gacha_sound|jingle_gacha_001", false);

			resultList.Clear();
		}

		//============================================================

		public void OnClickOk()
		{
			SceneManager.MoveScene(SceneName.Gacha, GachaScene.CreateSceneParam(backCategory, backGachaId), true);
		}

		//============================================================

		private void Initialize(Model.GachaExecuteInfo result)
		{
			gainedEnishiPointText.text = result.GainedEnishiPoint.ToString();

			// OnShowCardStatus is handed to each cell as its long-tap action.
			resultList.Provider = new CellProvider(result.Acquired, OnShowCardStatus);
			resultList.Populate();
			attentionText.SetActive(result.ExistMoveToPresentBox);
		}

		//============================================================
		private void OnShowCardStatus(Model.CardStatusInfo info)
		{
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new CardStatusContent(info), new CardSkillListContent(info.Skills));
		}

		//============================================================
		private class CellProvider : ICellProvider
		{
			private static readonly Vector2 CellSize = new Vector2(126.0f, 184.0f);
			
			private Model.GachaAcquiredInfo[] infos;
			private System.Action<Model.CardStatusInfo> onLongTap;

			public CellProvider(Model.GachaAcquiredInfo[] infos, System.Action<Model.CardStatusInfo> onLongTap)
			{
				this.infos = infos;
				this.onLongTap = onLongTap;
			}
			public int Len { get { return infos.Length; } }
			public Vector2 Size { get { return CellSize; } }
			
			public RectTransform GetCell(int index)
			{
				if(index < 0 || Len <= index)
				{
					return null;
				}

				// Each cell is a ResultGridParts prefab taken from the current screen's cache and
				// set up with its acquired entry and the long-tap action.
				var parts = ResourceManager.GetSync<GameObject>("parts/Gacha/ResultGridParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<GachaResultGridParts>();
				parts.Initialize(infos[index], onLongTap);
				return parts.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				cell.GetComponent<GachaResultGridParts>().Clear();
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}

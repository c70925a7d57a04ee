/*
 * Shows a one-row list that holds an information panel, and passes presses of the code-issue
 * button to an action the caller supplies. Initialize stores that action and builds a provider,
 * which loads and fills the panel right away. It then starts a coroutine that populates the list
 * one frame later. When the list asks for its single cell, the provider returns that same
 * preloaded panel.
 */
using UnityEngine;
using System;
using System.Collections;
using Product.UI;
using Product.UI.Component;
using Product.DM;

namespace Product.View.Parts
{
	public class DeviceLinkCreateCodeParts : MonoBehaviour
	{
		[SerializeField]
		private BasicFixedSizeList informationTextList;
		[SerializeField]
		private BasicButton createCodeButton;
		private Action onCreateCode;

		// The editor wired the issue-code button to OnClickCreateCode.
		void Awake() { createCodeButton.ClickHandler.AddListener(OnClickCreateCode); }

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(string infoText, Action onCreateCode)
		{
			this.onCreateCode = onCreateCode;

			this.informationTextList.Provider = new CellProvider(infoText);
			// Populate runs on the next frame rather than inside Initialize, so the provider set
			// above is already in place when it runs.
			this.StartCoroutine(this.PopulateList());
		}


		/// <summary>
		/// リスト更新
		/// </summary>
		private IEnumerator PopulateList()
		{
			yield return null;

			this.informationTextList.Populate(0);
		}


		/// <summary>
		/// コード発行ボタン押下
		/// </summary>
		public void OnClickCreateCode()
		{
			this.onCreateCode.SafeInvoke();
		}


		/// <summary>
		/// CellProvider
		/// </summary>
		private class CellProvider : ICellProvider
		{
			private readonly Vector2 size;
			private DeviceLinkCreateCodeInfoParts infoParts;

			public CellProvider(string text)
			{
				// The panel is loaded once per provider. Its height after Initialize(text) fixes
				// the cell height, and the width is fixed at 560.
				this.infoParts = ResourceManager.GetSync<GameObject>("Parts/DeviceLink/DeviceLinkCreateCodeInfoParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<DeviceLinkCreateCodeInfoParts>();
				this.infoParts.Initialize(text);
				this.size = new Vector2(560, this.infoParts.Height);
			}

			public int Len
			{
				get { return 1; }
			}

			public Vector2 Size
			{
				get { return this.size; }
			}

			public RectTransform GetCell(int index)
			{
				// Len is always 1, so only index 0 returns the panel and any other index gets
				// null.
				if (index < 0 || Len <= index)
					return null;

				this.infoParts.gameObject.SetActive(true);
				return this.infoParts.CachedRectTransform;
			}

			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}
	}
}

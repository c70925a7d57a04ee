/*
 * Shows one gacha's banner, description and held amount, plus single-draw and ten-draw buttons.
 * Each button tap is forwarded to a caller-supplied callback with the stored GachaInfo. The banner
 * texture and the resource icon load asynchronously, so they can appear after the text is filled
 * in. For a money gacha, the held amount is hidden, a blur is shown over the cash icon, and both
 * draw buttons stay enabled whatever the enough-resource flags say. For a gacha-point gacha, the
 * emission list button is hidden.
 */
using System;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	public class GachaInfoParts : MonoBehaviour
	{
		[Serializable]
		private class HasAmountObject
		{
			public GameObject Root;

			public Image Icon;

			public BasicText Text;
		}

		[Serializable]
		private class ExecuteButtonObject
		{
			public BasicButton Button;

			public Image Icon;

			public BasicText CountText;

			public BasicText AmountText;

			public GraphicColorGroup AmoungBackgroundGroup;
		}

		[SerializeField]
		private RawImage bannerImage;

		[SerializeField]
		private BasicText descriptionText;

		[SerializeField]
		private HasAmountObject hasAmountObj;

		[SerializeField]
		private ExecuteButtonObject execute1ButtonObj;

		[SerializeField]
		private ExecuteButtonObject execute10ButtonObj;

		[SerializeField]
		private BasicText additionalCountText;

		[SerializeField]
		private GameObject cashIconBlurImage;

		[SerializeField]
		private GameObject emissionListButtonRoot;

		[SerializeField]
		private BasicButton emissionListButton;

		private void Awake()
		{
			// The editor wired the buttons to their handlers.
			execute1ButtonObj.Button.ClickHandler.AddListener(OnClickExecute1);
			execute10ButtonObj.Button.ClickHandler.AddListener(OnClickExecute10);
			emissionListButton.ClickHandler.AddListener(OnClickEmissionList);
		}

		private CanvasGroup canvasGroup;

		private GachaInfo info;

		private Action<GachaInfo> onClickExecute1;

		private Action<GachaInfo> onClickExecute10;

		private Action<GachaInfo> onClickEmissionList;

		/// <summary>
		/// Looked up on first access and cached after that.
		/// </summary>
		public CanvasGroup CachedCanvasGroup => canvasGroup ?? (canvasGroup = GetComponent<CanvasGroup>());

		public void Initialize(GachaInfo info, Action<GachaInfo> onClickExecute1, Action<GachaInfo> onClickExecute10, Action<GachaInfo> onClickEmissionList)
		{
			this.info = info;
			this.onClickExecute1 = onClickExecute1;
			this.onClickExecute10 = onClickExecute10;
			this.onClickEmissionList = onClickEmissionList;
			// Gray is cleared before the color groups are overwritten, and it is set again from
			// the resource checks further down.
			execute1ButtonObj.Button.IsGray = false;
			execute10ButtonObj.Button.IsGray = false;
			ResourceManager.GetAsync(info.AssetPath, ScreenManager.CurrentScreen.CacheKey, delegate(Texture res)
			{
				bannerImage.texture = res;
			});
			descriptionText.text = info.Description;
			if (info.ResourceType == ResourceType.Money)
			{
				hasAmountObj.Root.SetActive(value: false);
			}
			else
			{
				hasAmountObj.Root.SetActive(value: true);
				hasAmountObj.Text.text = info.HasAmountText;
			}
			execute1ButtonObj.CountText.text = info.Count1Text;
			execute1ButtonObj.AmountText.text = info.ResourceAmount1Text;
			execute1ButtonObj.Button.CachedGraphicColorGroup.OverwriteGraphicInfo();
			execute10ButtonObj.CountText.text = info.Count10Text;
			execute10ButtonObj.AmountText.text = info.ResourceAmount10Text;
			execute10ButtonObj.Button.CachedGraphicColorGroup.OverwriteGraphicInfo();
			additionalCountText.text = info.AdditionalCountText;
			cashIconBlurImage.SetActive(info.ResourceType == ResourceType.Money);
			// Example: a money gacha gives true even when EnoughResource is false, while any other
			// type with EnoughResource false gets a gray, disabled single-draw button.
			bool flag = info.ResourceType == ResourceType.Money || info.EnoughResource;
			execute1ButtonObj.Button.IsGray = !flag;
			execute1ButtonObj.Button.IsEnabled = flag;
			// The ten-draw button checks its own flag, so the player may be able to afford a
			// single draw but not ten.
			flag = info.ResourceType == ResourceType.Money || info.EnoughResource10;
			execute10ButtonObj.Button.IsGray = !flag;
			execute10ButtonObj.Button.IsEnabled = flag;
			emissionListButtonRoot.SetActive(info.ResourceType != ResourceType.GachaPoint);
			// The same icon sprite is shared by both draw buttons and the held-amount display.
			ResourceManager.GetAsync(info.ResourceType.ToIconPath(), ScreenManager.CurrentScreen.CacheKey, delegate(Sprite res)
			{
				execute1ButtonObj.Icon.sprite = res;
				execute10ButtonObj.Icon.sprite = res;
				hasAmountObj.Icon.sprite = res;
			});
		}

		public void OnClickExecute1()
		{
			onClickExecute1.SafeInvoke(info);
		}

		public void OnClickExecute10()
		{
			onClickExecute10.SafeInvoke(info);
		}

		public void OnClickEmissionList()
		{
			onClickEmissionList.SafeInvoke(info);
		}
	}
}

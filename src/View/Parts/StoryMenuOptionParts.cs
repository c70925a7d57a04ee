/*
 * Binds the story option panel's volume sliders and text-speed toggles to a StoryMenuInfo.
 * Initialize fixes each slider to a 0..1 range, copies in the stored volumes, refreshes the
 * percent labels, turns on the toggle for the stored speed and plays the sample text at that
 * speed. Each slider handler writes the new volume back into info, sends it to SoundManager and
 * refreshes the labels. Each toggle handler acts only when its toggle turns on, storing its speed
 * and replaying the sample. Initialize must run before any handler fires, because the handlers
 * write through info.
 */
using System;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class StoryMenuOptionParts : MonoBehaviour
	{
		/// <summary>
		/// Bit flags let one call name a single slider or all three; All is the union of the three
		/// bits.
		/// </summary>
		[Flags]
		private enum SettingTarget
		{
			All = Bgm | Se | Voice,
			Bgm = 1 << 0,
			Se = 1 << 1,
			Voice = 1 << 2,
		}

		[SerializeField]
		private Product.UI.Component.BasicSlider bgmSlider = null,
			seSlider = null,
			voiceSlider = null;

		[SerializeField]
		private Product.UI.Component.BasicText bgmSliderValue = null,
			seSliderValue = null,
			voiceSliderValue = null;

		[SerializeField]
		private Product.UI.Component.NovelEffect sampleTextEffect = null;

		[SerializeField]
		private Product.UI.Component.BasicToggle[] toggles = null;

		private StoryMenuInfo info;

		// The editor wired the sliders and the text speed toggles (in their order) to the OnValueChange handlers.
		void Awake()
		{
			bgmSlider.onValueChanged.AddListener(OnValueChangeBgm); seSlider.onValueChanged.AddListener(OnValueChangeSe); voiceSlider.onValueChanged.AddListener(OnValueChangeVoice);
			var speeds = new UnityEngine.Events.UnityAction<bool>[] { OnValueChangeTextSpeed1, OnValueChangeTextSpeed2, OnValueChangeTextSpeed3, OnValueChangeTextSpeed4, OnValueChangeTextSpeed5 };
			for (int i = 0; i < toggles.Length && i < speeds.Length; i++) { toggles[i].onValueChanged.AddListener(speeds[i]); }
		}

		public void Initialize(StoryMenuInfo info)
		{
			// info is assigned first because setting a slider value below may fire its handler,
			// which writes through info.
			this.info = info;
			bgmSlider.minValue = 0;
			bgmSlider.maxValue = 1;
			bgmSlider.value = info.BgmVolume;
			seSlider.minValue = 0;
			seSlider.maxValue = 1;
			seSlider.value = info.SeVolume;
			voiceSlider.minValue = 0;
			voiceSlider.maxValue = 1;
			voiceSlider.value = info.VoiceVolume;
			UpdateSettingRate();

			// The toggle index is the speed's integer value minus one, which must match the order
			// the handlers are wired in Awake, so the enum values have to run upward from one in
			// that order.
			toggles[(int) info.TextSpeed - 1].ForceSetIsOn(true);
			UpdateTextSpeed(info.TextSpeed);
		}

		public void OnValueChangeBgm(float val)
		{
			info.BgmVolume = val;
			SoundManager.UpdateBgmVolume(info.BgmVolume);
			UpdateSettingRate(SettingTarget.Bgm);
		}

		public void OnValueChangeSe(float val)
		{
			info.SeVolume = val;
			SoundManager.UpdateSeVolume(info.SeVolume);
			UpdateSettingRate(SettingTarget.Se);
		}

		public void OnValueChangeVoice(float val)
		{
			info.VoiceVolume = val;
			SoundManager.UpdateVoiceVolume(info.VoiceVolume);
			UpdateSettingRate(SettingTarget.Voice);
		}

		public void OnValueChangeTextSpeed1(bool active)
		{
			// Turning a toggle off does nothing; only the toggle that turns on sets a speed.
			if(active == false)
				return;
			UpdateTextSpeed(TextSpeed.MoreSlowly);
		}

		public void OnValueChangeTextSpeed2(bool active)
		{
			if (active == false)
				return;
			UpdateTextSpeed(TextSpeed.Slowly);
		}

		public void OnValueChangeTextSpeed3(bool active)
		{
			if (active == false)
				return;
			UpdateTextSpeed(TextSpeed.Normal);
		}

		public void OnValueChangeTextSpeed4(bool active)
		{
			if (active == false)
				return;
			UpdateTextSpeed(TextSpeed.Quickly);
		}

		public void OnValueChangeTextSpeed5(bool active)
		{
			if (active == false)
				return;
			UpdateTextSpeed(TextSpeed.MoreQuickly);
		}

		private void UpdateSettingRate(SettingTarget target = SettingTarget.All)
		{
			if ((target & SettingTarget.All) != 0 || (target & SettingTarget.Bgm) != 0)
			{
				// Ceil rounds any nonzero volume up to at least 1%: a value of 0.004 gives 0.4,
				// which rounds up to 1%, so only an exact 0 shows the gray "0%".
				var rate = (int) Mathf.Ceil(bgmSlider.value*100);
				bgmSliderValue.text = rate + "%";
				bgmSliderValue.ColorType = rate == 0 ? Product.UI.Component.FontColorType.Gray : Product.UI.Component.FontColorType.DefaultFont;
			}
			if ((target & SettingTarget.All) != 0 || (target & SettingTarget.Se) != 0)
			{
				var seRate = (int) Mathf.Ceil(seSlider.value*100);
				seSliderValue.text = seRate + "%";
				seSliderValue.ColorType = seRate == 0 ? Product.UI.Component.FontColorType.Gray : Product.UI.Component.FontColorType.DefaultFont;
			}
			if ((target & SettingTarget.All) != 0 || (target & SettingTarget.Voice) != 0)
			{
				var voiceRate = (int) Mathf.Ceil(voiceSlider.value*100);
				voiceSliderValue.text = voiceRate + "%";
				voiceSliderValue.ColorType = voiceRate == 0 ? Product.UI.Component.FontColorType.Gray : Product.UI.Component.FontColorType.DefaultFont;
			}
		}

		private void UpdateTextSpeed(TextSpeed speed)
		{
			info.TextSpeed = speed;
			sampleTextEffect.AppearanceSpeed = speed.ConvertAppearanceSpeed();
			// The sample is replayed so the new speed shows at once.
			sampleTextEffect.Play();
		}
	}
}

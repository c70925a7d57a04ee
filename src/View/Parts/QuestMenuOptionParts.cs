/*
 * Binds the quest menu's sound and display options to a QuestMenuInfo. Awake hooks the controls to
 * the handlers, and Initialize stores the info and copies its volumes and flags into the controls.
 * Each volume handler writes the new value into the info, applies it through SoundManager, and
 * refreshes the percentage labels. The toggles only write flags back into the info, and the info
 * button opens a popup with its play information.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{

    /// <summary>
	/// クエストメニュー：オプションパーツ
	/// </summary>
    public class QuestMenuOptionParts : MonoBehaviour
    {
        /// <summary>
        /// Bit flags so targets can be combined; All is the three bits together.
        /// </summary>
        [Flags]
        enum SettingTarget
        {
            Bgm = 1 << 0,
            Se = 1 << 1,
            Voice = 1 << 2,
            All = Bgm | Se | Voice,
        }

        [SerializeField] private BasicSlider bgmSlider;
        [SerializeField] private BasicSlider seSlider;
        [SerializeField] private BasicSlider voiceSlider;
        [SerializeField] private BasicText bgmSliderValue;
        [SerializeField] private BasicText seSliderValue;
        [SerializeField] private BasicText voiceSliderValue;
        [SerializeField] private BasicToggle cutinToggle;
        [SerializeField] private BasicToggle skillToggle;
        [SerializeField] private BasicButton infoButton;
		
        /// <summary>
        /// Handlers write every change into this object, so Initialize must run before any control
        /// changes.
        /// </summary>
        private QuestMenuInfo info;

        // The editor wired the sliders and toggles to their OnValueChange handlers and the info button to OnClickInfo.
        void Awake()
        {
            bgmSlider.onValueChanged.AddListener(OnValueChangeBgm); seSlider.onValueChanged.AddListener(OnValueChangeSe); voiceSlider.onValueChanged.AddListener(OnValueChangeVoice);
            cutinToggle.onValueChanged.AddListener(OnValueChangeCutin); skillToggle.onValueChanged.AddListener(OnValueChangeSkill);
            infoButton.ClickHandler.AddListener(OnClickInfo);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info"></param>
        public void Initialize(QuestMenuInfo info)
        {
            // Stored first, since assigning the slider values below may raise the change handlers,
            // which write into info.
            this.info = info;
            
            //スライダー
            bgmSlider.minValue = 0f;
            // Min and max are set before value so the value is clamped to 0..1 rather than to an
            // earlier range.
            bgmSlider.maxValue = 1f;
            bgmSlider.value = info.BgmVolume;
            
            seSlider.minValue = 0f;
            seSlider.maxValue = 1f;
            seSlider.value = info.SeVolume;
            
            voiceSlider.minValue = 0f;
            voiceSlider.maxValue = 1f;
            voiceSlider.value = info.VoiceVolume;
            
            //音量数値
            UpdateSettingRate();
            
            //切り替え
            cutinToggle.ForceSetIsOn(info.CutinEnable);
            skillToggle.ForceSetIsOn(info.SkillConfirmEnable);
        }

        /// <summary>
        /// BGMの音量の変更
        /// </summary>
        /// <param name="val"></param>
        public void OnValueChangeBgm(float val)
        {
            info.BgmVolume = val;
            // Passes on the value just stored, so the info and the sound output hold the same
            // volume.
            SoundManager.UpdateBgmVolume(info.BgmVolume);
            UpdateSettingRate(SettingTarget.Bgm);
        }

        /// <summary>
        /// SEの音量の変更
        /// </summary>
        /// <param name="val"></param>
        public void OnValueChangeSe(float val)
        {
            info.SeVolume = val;
            SoundManager.UpdateSeVolume(info.SeVolume);
            UpdateSettingRate(SettingTarget.Se);
        }

        /// <summary>
        /// ボイスの音量の変更
        /// </summary>
        /// <param name="val"></param>
        public void OnValueChangeVoice(float val)
        {
            info.VoiceVolume = val;
            SoundManager.UpdateVoiceVolume(info.VoiceVolume);
            UpdateSettingRate(SettingTarget.Voice);
        }

        /// <summary>
        /// カットイン演出変更
        /// </summary>
        /// <param name="val"></param>
        public void OnValueChangeCutin(bool val)
        {
            info.CutinEnable = val;
        }

        /// <summary>
        /// スキル発動時に台詞を表示するかどうか変更
        /// </summary>
        /// <param name="val"></param>
        public void OnValueChangeSkill(bool val)
        {
            info.SkillConfirmEnable = val;
        }

        /// <summary>
        /// 右矢印ボタン(情報表示)
        /// </summary>
        public void OnClickInfo()
        {
            // Opens a popup with a close button and no frame whose body is the info's
            // PlayInformation.
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, new NotificationContent(info.PlayInformation));
        }

        /// <summary>
        /// 音量数値を更新
        /// </summary>
        private void UpdateSettingRate(SettingTarget target = SettingTarget.All)
        {
            //更新対象ならパーセントテキスト化して表示更新
            //Mute中はに応じてカラータイプ切り替え
            if ((target & SettingTarget.All) != 0 || (target & SettingTarget.Bgm) != 0)
            {
                // Rounds up, so any nonzero volume shows at least 1%: 0.001 becomes 0.1 and is
                // shown as 1%, and 0.5 shows 50%. Only exactly 0 shows 0% and turns the label
                // yellow; otherwise it is gray.
                var value = Mathf.CeilToInt(bgmSlider.value * 100);
                bgmSliderValue.text = $"{value}%";
                bgmSliderValue.ColorType = value == 0 ? FontColorType.ListYellow : FontColorType.ListGray;
            }
            if ((target & SettingTarget.All) != 0 || (target & SettingTarget.Se) != 0)
            {
                var value = Mathf.CeilToInt(seSlider.value * 100);
                seSliderValue.text = $"{value}%";
                seSliderValue.ColorType = value == 0 ? FontColorType.ListYellow : FontColorType.ListGray;
            }
            if ((target & SettingTarget.All) != 0 || (target & SettingTarget.Voice) != 0)
            {
                var value = Mathf.CeilToInt(voiceSlider.value * 100);
                voiceSliderValue.text = $"{value}%";
                voiceSliderValue.ColorType = value == 0 ? FontColorType.ListYellow : FontColorType.ListGray;
            }
        }
    }
}

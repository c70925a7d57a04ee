/*
 * Holds sound, quest and story display settings plus two first-run flags. All of them are loaded
 * from PlayerPrefs at construction and written back by the update methods. Each update method
 * changes the properties and their saved keys together and then calls PlayerPrefs.Save, so a new
 * instance reads the same values. Boolean flags are stored as 1 or 0.
 */
namespace Product.DM.Private
{
	public class OptionData
	{
		/// <summary>
		/// BGMの音量
		/// </summary>
		public float BgmVolume { get; private set; }

		/// <summary>
		/// SEの音量
		/// </summary>
		public float SeVolume { get; private set; }

		/// <summary>
		/// ボイスの音量
		/// </summary>
		public float VoiceVolume { get; private set; }

		/// <summary>
		/// カットインが有効かどうか
		/// </summary>
		public bool CutinEnable { get; private set; }

		/// <summary>
		/// スキル発動確認が有効かどうか
		/// </summary>
		public bool SkillConfirmEnable { get; private set; }

		/// <summary>
		/// ストーリー画面のテキストスピード
		/// </summary>
		public int TextSpeed { get; private set; }

		/// <summary>
		/// ファーストダウンロード進行中か
		/// </summary>
		public bool IsInFirstDownload { get; private set; }

		/// <summary>
		/// ファーストチュートリアル進行中か
		/// </summary>
		public bool IsInFirstTutorial { get; private set; }

		public OptionData()
		{
			BgmVolume		= PlayerPrefs.GetFloat(PlayerPrefsKeys.SoundVolumeBgm, 0.5f);
			SeVolume		= PlayerPrefs.GetFloat(PlayerPrefsKeys.SoundVolumeSe, 0.5f);
			VoiceVolume		= PlayerPrefs.GetFloat(PlayerPrefsKeys.SoundVolumeVoice, 0.5f);
			// Any stored value other than 1 reads as false. A missing key defaults to 1, so these
			// features start enabled.
			CutinEnable		= PlayerPrefs.GetInt(PlayerPrefsKeys.CutinEnable, 1) == 1;
			SkillConfirmEnable		= PlayerPrefs.GetInt(PlayerPrefsKeys.SkillConfirmEnable, 1) == 1;
			// Text speed is 3 when it has never been saved.
			TextSpeed		= PlayerPrefs.GetInt(PlayerPrefsKeys.TextSpeed, 3);
			// Both first-run flags start true on a fresh install and stay true until their update
			// method saves false.
			IsInFirstDownload		= PlayerPrefs.GetInt(PlayerPrefsKeys.IsInFirstDownload, 1) == 1;
			IsInFirstTutorial		= PlayerPrefs.GetInt(PlayerPrefsKeys.IsInFirstTutorial, 1) == 1;
		}

		/// <summary>
		/// クエストシーン中のオプション設定を更新する
		/// </summary>
		public void UpdateQuestOption(float bgmVolume, float seVolume, float voiceVolume, bool cutinEnable, bool skillConfirmEnable)
		{
			// TextSpeed and its key are left untouched here; only the story options write them.
			BgmVolume			= bgmVolume;
			SeVolume			= seVolume;
			VoiceVolume			= voiceVolume;
			CutinEnable			= cutinEnable;
			SkillConfirmEnable	= skillConfirmEnable;

			PlayerPrefs.SetFloat(PlayerPrefsKeys.SoundVolumeBgm, bgmVolume);
			PlayerPrefs.SetFloat(PlayerPrefsKeys.SoundVolumeSe, seVolume);
			PlayerPrefs.SetFloat(PlayerPrefsKeys.SoundVolumeVoice, voiceVolume);
			PlayerPrefs.SetInt(PlayerPrefsKeys.CutinEnable, cutinEnable ? 1 : 0);
			PlayerPrefs.SetInt(PlayerPrefsKeys.SkillConfirmEnable, skillConfirmEnable ? 1 : 0);
			// A single Save after all five writes flushes them together.
			PlayerPrefs.Save();
		}

		/// <summary>
		/// ストーリーシーン中のオプション設定を更新する
		/// </summary>
		public void UpdateStoryOption(float bgmVolume, float seVolume, float voiceVolume, int textSpeed)
		{
			// The cutin and skill-confirm settings are left as they are; only the quest options
			// write them.
			BgmVolume			= bgmVolume;
			SeVolume			= seVolume;
			VoiceVolume			= voiceVolume;
			TextSpeed			= textSpeed;

			PlayerPrefs.SetFloat(PlayerPrefsKeys.SoundVolumeBgm, bgmVolume);
			PlayerPrefs.SetFloat(PlayerPrefsKeys.SoundVolumeSe, seVolume);
			PlayerPrefs.SetFloat(PlayerPrefsKeys.SoundVolumeVoice, voiceVolume);
			PlayerPrefs.SetInt(PlayerPrefsKeys.TextSpeed, textSpeed);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// ファーストダウンロード進行中フラグを更新
		/// </summary>
		/// <param name="isInFirstDownload">If set to <c>true</c> is in first download.</param>
		public void UpdateInFirstDownload(bool isInFirstDownload)
		{
			// Memory and storage change together, so the flag read by the next OptionData matches
			// this one.
			IsInFirstDownload = isInFirstDownload;
			PlayerPrefs.SetInt(PlayerPrefsKeys.IsInFirstDownload, isInFirstDownload ? 1 : 0);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// ファーストチュートリアル進行中フラグを更新
		/// </summary>
		/// <param name="isInFirstTutorial">If set to <c>true</c> is in first tutorial.</param>
		public void UpdateInFirstTutorial(bool isInFirstTutorial)
		{
			IsInFirstTutorial = isInFirstTutorial;
			PlayerPrefs.SetInt(PlayerPrefsKeys.IsInFirstTutorial, isInFirstTutorial ? 1 : 0);
			PlayerPrefs.Save();
		}
	}
}

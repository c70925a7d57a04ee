/*
 * Thin facade over the option store. Volume and first-run flags are read from it, and the save and
 * update methods forward their arguments to it unchanged.
 */
using Product.DM.Private;

namespace Product.DM
{
	public static class OptionDM{
		
		public static float BgmVolume { get { return DataStore.Instance.OptionData.BgmVolume; } }
		public static float SeVolume { get { return DataStore.Instance.OptionData.SeVolume; } }
		public static float VoiceVolume { get { return DataStore.Instance.OptionData.VoiceVolume; } }


		/// <summary>
		/// A new QuestOptionVO is built on each call and none is cached.
		/// </summary>
		public static QuestOptionVO GetQuestOption()
		{
			return new QuestOptionVO();
		}
			
		public static bool IsInFirstDownload
		{
			get
			{
				return DataStore.Instance.OptionData.IsInFirstDownload;
			}
		}

		public static bool IsInFirstTutorial
		{
			get
			{
				return DataStore.Instance.OptionData.IsInFirstTutorial;
			}
		}

		/// <summary>
		/// Quest settings take cut-in and skill-confirm flags while story settings take a text
		/// speed, and both carry the three volumes.
		/// </summary>
		public static void SaveQuestOption(float bgmVolume, float seVolume, float voiceVolume, bool cutinEnable, bool skillConfirmEnable)
		{
			DataStore.Instance.OptionData.UpdateQuestOption (bgmVolume, seVolume, voiceVolume, cutinEnable, skillConfirmEnable);
		}

		public static StoryOptionVO GetStoryOption()
		{
			return new StoryOptionVO();
		}

		public static void SaveStoryOption(float bgmVolume, float seVolume, float voiceVolume,int textSpeed )
		{
			DataStore.Instance.OptionData.UpdateStoryOption (bgmVolume, seVolume, voiceVolume, textSpeed );
		}

		/// <summary>
		/// Each first-run flag has its own update method and is read back through the matching
		/// property.
		/// </summary>
		public static void UpdateInFirstDownload(bool isInFirstDownload)
		{
			DataStore.Instance.OptionData.UpdateInFirstDownload(isInFirstDownload);
		}

		public static void UpdateInFirstTutorial(bool isInFirstTutorial)
		{
			DataStore.Instance.OptionData.UpdateInFirstTutorial(isInFirstTutorial);
		}
	}
}

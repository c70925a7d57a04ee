using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーの設定（音量とテキスト速度）
    /// </summary>
    /// <remarks>
    /// A snapshot of the stored option; the option panel edits it in place and the owner saves it
    /// back.
    /// </remarks>
    public class StoryMenuInfo
    {
        public float BgmVolume { get; set; }
        public float SeVolume { get; set; }
        public float VoiceVolume { get; set; }
        public TextSpeed TextSpeed { get; set; }

        public StoryMenuInfo(StoryOptionVO option)
        {
            BgmVolume = option.BgmVolume;
            SeVolume = option.SeVolume;
            VoiceVolume = option.VoiceVolume;
            TextSpeed = (TextSpeed)option.TextSpeed;
        }
    }
}

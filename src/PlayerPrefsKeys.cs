/*
 * Each member names one stored preference slot. The numbers are explicit and run without gaps from
 * 0 to 11, so a new key should take the next unused number.
 */
namespace Product
{
    /// <summary>
    /// PlayerPrefsKeys
    /// </summary>
    /// <remarks>
    /// PlayerPrefsのキーはここに一覧形式でかく(Keyには明示的に数字を付与して値の変更は絶対にしないこと)
    /// </remarks>
    public enum PlayerPrefsKeys
    {
        UserDataInfo = 0,
        SoundVolumeBgm = 1,
        SoundVolumeSe = 2,
        SoundVolumeVoice = 3,
        CutinEnable = 4,
        SkillConfirmEnable = 5,
        TextSpeed = 6,
        ReadGuildChatId = 7,
        ReadNotificationId = 8,
        FavoriteStamps = 9,
        IsInFirstDownload = 10,
        IsInFirstTutorial = 11,
    }
}

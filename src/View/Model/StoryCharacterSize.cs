/*
 * Character display sizes as stored in the master data, numbered from 1.
 */
namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのキャラクター表示サイズ（マスタの値）
    /// </summary>
    public enum StoryCharacterSize
    {
        Normal = 1,
        Medium = 2,
        Large = 3,
    }
}

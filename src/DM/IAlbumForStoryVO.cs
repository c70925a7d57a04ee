/*
 * Read-only pairing of a character id with its intimacy point total.
 */
namespace Product.DM
{
    /// <summary>
    /// ストーリー用アルバム情報
    /// </summary>
    public interface IAlbumForStoryVO
    {
        int CharacterMId { get; }
        int IntimacyPoint { get; }
    }
}

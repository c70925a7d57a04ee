/*
 * Kinds of story episode, with values counting from 0 in declaration order.
 */
namespace Product.View.Model
{
    /// <summary>
    /// ストーリーの話の種類
    /// </summary>
    public enum StoryEpisodeType
    {
        Main,
        Character,
        Event,
        Letter,
    }
}

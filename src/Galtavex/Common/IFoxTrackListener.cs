/*
 * Listener with one method, LoadTrackComplete, that takes no arguments and returns nothing.
 */
namespace Galtavex.Common
{
    public interface IFoxTrackListener
    {
        void LoadTrackComplete();
    }
}

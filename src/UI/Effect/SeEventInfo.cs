/*
 * Holds the sound effect asset path taken from a parsed animation event string, and always reports
 * its event type as Se.
 */
namespace Product.UI.Effect
{
    /// <summary>
    /// SEアニメーションのイベント情報
    /// </summary>
    public class SeEventInfo : IAnimationEventInfo
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public SeEventInfo(string[] parameters)
        {
            // Any field count other than exactly two, such as "se" alone or "se,a,b", leaves
            // SeAssetPath null.
            if (parameters.Length != 2) return;

            SeAssetPath = parameters[1];
        }

        /// <summary>
        /// イベントタイプ
        /// </summary>
        public AnimationEventType EventType
        {
            get { return AnimationEventType.Se; }
        }

        /// <summary>
        /// SEのアセットパス
        /// </summary>
        public string SeAssetPath { get; private set; }
    }
}

namespace Product.DM
{
    /// <summary>
    /// クエストイベントに定義されている情報の抽象VO
    /// </summary>
    public abstract class EventVO
    {
        /// <summary>
        /// イベント種別を返す
        /// </summary>
        public abstract EventKind Kind {get;}

        /// <summary>
        /// イベントIDを返す
        /// </summary>
        public abstract int Id {get;}

        /// <summary>
        /// イベント名を返す
        /// </summary>
        public abstract string Name {get;}

        /// <summary>
        /// イベントアセットパスを返す
        /// </summary>
        public abstract string EventAssetPath { get; }

        /// <summary>
        /// イベントチュートリアルVOを返す
        /// </summary>
        public abstract EventTutorialVO Tutorial { get; }

        /// <summary>
        /// イベントチュートリアルを再生しているか
        /// </summary>
        public abstract bool IsReadTutorial { get; }
    }
}

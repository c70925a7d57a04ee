/*
 * Abstract base for quest event view models. Kind, id, name, banner path and the tutorial-read
 * flag are read from the wrapped EventVO on every access, so they follow later changes to it. Only
 * Tutorial is built once, in the constructor.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエストイベントの情報（イベントの種類ごとに派生する）
    /// ViewクラスとDMのVOの仲介役
    /// </summary>
    public abstract class EventInfo
    {
        private readonly EventVO vo;

        protected EventInfo(EventVO vo)
        {
            this.vo = vo;
            Tutorial = new EventTutorialInfo(vo);
        }

        /// <summary>イベント種別</summary>
        public EventKind Kind { get { return vo.Kind; } }

        /// <summary>イベントID</summary>
        public int Id { get { return vo.Id; } }

        /// <summary>イベント名</summary>
        public string Name { get { return vo.Name; } }

        /// <summary>イベントバナーのアセットパス</summary>
        public string AssetPath { get { return vo.EventAssetPath; } }

        /// <summary>イベントチュートリアル</summary>
        public EventTutorialInfo Tutorial { get; private set; }

        /// <summary>イベントチュートリアルを既読か</summary>
        public bool IsReadTutorial { get { return vo.IsReadTutorial; } }
    }
}

/*
 * Holds an event's easy-tutorial pages as a list converted from the EventVO. The constructor fills
 * the list, and UpdateTutorialInfo rebuilds it from the same VO.
 */
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエストイベントのチュートリアル（簡易チュートリアルのページ一覧）
    /// </summary>
    public class EventTutorialInfo
    {
        private readonly EventVO vo;

        public EventTutorialInfo(EventVO vo)
        {
            this.vo = vo;
            UpdateTutorialInfo();
        }

        /// <summary>チュートリアルのページ一覧</summary>
        public List<EasyTutorialInfo> Tutorials { get; private set; }

        /// <summary>
        /// マスタからページ一覧を読み直す
        /// </summary>
        public void UpdateTutorialInfo()
        {
            // Assigns a new list, so a list fetched earlier keeps the old pages.
            Tutorials = vo.Tutorial.Tutorials.Select(t => EasyTutorialInfo.Create(t)).ToList();
        }
    }
}

/*
 * Gathers the tutorial pages for one item-collect event by querying the event tutorial rows that
 * match this event kind and event id.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    public class EventTutorialVO
    {
        public EventKind Kind { get; private set; }

        public int EventId { get; private set; }

        public List<EasyTutorialBaseVO> Tutorials { get; private set; }

        /// <summary>
        /// アイテム収集イベントマスタからイベントチュートリアルVOを生成する
        /// </summary>
        public EventTutorialVO(QuestEventItemCollectMaster master)
        {
            Kind = EventKind.ItemCollect;
            EventId = master.EventId;
            
            // EventTutorialからイベント毎のチュートリアルを作成する
            Tutorials = EventTutorialMaster.GetList($"WHERE event_kind = {(int) Kind} AND event_id = {EventId}")
                .Select(t => new EasyTutorialBaseVO(t.Title,t.PageIndex,t.AssetPath,t.Text)).ToList();
        }
    }
}

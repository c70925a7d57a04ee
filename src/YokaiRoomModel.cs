/*
 * Room model for a yokai. It uses a fixed background, the yokai care catalogue and yokai care
 * tickets. Its entry voice lookup always passes true for the non-visiting character's absence.
 */
using System.Collections.Generic;

namespace Product
{
    namespace View
    {
        namespace Model
        {
            public class YokaiRoomModel : DormitoryRoomBaseModel
            {
                public override int CareTicketAmount { get { return DM.DormitoryDM.CareYokaiTicketAmount; } }

                public override string BackgroundPath
                {
                    // Every yokai room uses this same background path.
                    get { return "bg_dormitory|yokai_room_bg"; }
                }

                public override bool IsYokai { get { return true; } }

                public YokaiRoomModel(DormitoryYokaiInfo selectedYokaiInfo)
                    : base(selectedYokaiInfo)
                {
                }

                public override IEnumerable<SerifVoiceInfo> GetTopSerifVoice()
                {
                    // The last flag is fixed at true. Only the visiting yokai's own presence
                    // varies.
                    return GetTopSerifVoice(this.SelectCharacterInfo.Id, !this.SelectCharacterInfo.IsExist, true);
                }

                protected override List<DormitoryCareInfo> GetCareInfos()
                {
                    return DM.DormitoryDM.GetCareYokais().Select(DormitoryCareInfo.Create).ToList();
                }
            }
        }
    }
}

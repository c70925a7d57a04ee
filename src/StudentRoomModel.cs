/*
 * Room model for a student. The background comes from the chosen room, care options come from the
 * student care catalogue, and the entry voice flags reflect the student's and partner's presence.
 */
using System.Collections.Generic;

namespace Product
{
    namespace View
    {
        namespace Model
        {
            public class StudentRoomModel : DormitoryRoomBaseModel
            {
                public DormitoryRoomInfo SelectRoomInfo { get; private set; }

                public override int CareTicketAmount { get { return DM.DormitoryDM.CareStudentTicketAmount; } }

                public override string BackgroundPath
                {
                    get { return this.SelectRoomInfo.BackgroundPath; }
                }

                public override bool IsYokai { get { return false; } }

                /// <summary>
                /// The base constructor runs before SelectRoomInfo is set. This works because the
                /// base constructor does not read BackgroundPath.
                /// </summary>
                public StudentRoomModel(DormitoryRoomInfo room, DormitoryStudentInfo student)
                    : base(student)
                {
                    this.SelectRoomInfo = room;
                }

                public override IEnumerable<SerifVoiceInfo> GetTopSerifVoice()
                {
                    var student = this.SelectCharacterInfo as DormitoryStudentInfo;
                    // The cast relies on the constructor accepting only a DormitoryStudentInfo.
                    // The flags pass the student's absence and the partner's absence.
                    return GetTopSerifVoice(this.SelectCharacterInfo.Id, !this.SelectCharacterInfo.IsExist, !student.IsExistPartner);
                }

                protected override List<DormitoryCareInfo> GetCareInfos()
                {
                    return DM.DormitoryDM.GetCareStudents().Select(DormitoryCareInfo.Create).ToList();
                }
            }
        }
    }
}

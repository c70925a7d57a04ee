/*
 * Builds a dormitory room from room data: floor and room numbers, the localized number plate,
 * background paths and one DormitoryStudentInfo for each character. Each character gets a
 * reference back to this room, which is how DormitoryStudentInfo.PartnerInfo finds its roommate
 * through GetPartnerInfo. GetStudentInfo looks a resident up by character id.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    public class DormitoryRoomInfo
    {
        private DormitoryRoomInfo(DormitoryRoomVO vo)
        {
            FloorNo = vo.FloorNo;
            RoomNo = vo.RoomNo;
            RoomNoText = vo.RoomNo.ToString();
            ListBackgroundPath = vo.ListBackgroundAssetPath;
            BackgroundPath = vo.BackgroundAssetPath;
            RoomNoPlateText = string.Format(Localizer.Localize("UI_PARAM_ROOM_NUMBER_FORMAT"), RoomNo);

            // Passes this room to each character while the constructor is still running, so the
            // room object already exists for later partner lookups.
            this.Characters = new List<DormitoryStudentInfo>(vo.Characters.Count);
            for (int i = 0; i < vo.Characters.Count; i++)
            {
                this.Characters.Add(DormitoryStudentInfo.Create(this, vo.Characters[i]));
            }

            IsVacancyRoom = vo.IsVacancyRoom;
        }

        #region --- property ---

        public int FloorNo { get; private set; }

        public int RoomNo { get; private set; }

        public string RoomNoText { get; private set; }

        public string RoomNoPlateText { get; private set; }

        /// <summary>
        /// 一覧用背景
        /// </summary>
        public string ListBackgroundPath { get; private set; }

        public string BackgroundPath { get; private set; }

        public List<DormitoryStudentInfo> Characters { get; private set; }

        public bool IsVacancyRoom { get; private set; }

        #endregion

        /// <summary>
        /// Returns the first character whose Id differs from the target's: in a two-person room
        /// that is the other resident, and a target not in the room gets the first resident.
        /// Returns null when the room is empty or every resident shares the target's Id.
        /// </summary>
        public DormitoryStudentInfo GetPartnerInfo(DormitoryStudentInfo target)
        {
            if (Characters == null || Characters.Count == 0)
            {
                return null;
            }

            foreach (var character in Characters)
            {
                if (character.Id != target.Id)
                {
                    return character;
                }
            }

            return null;
        }

        public DormitoryStudentInfo GetStudentInfo(int characterMId)
        {
            if (Characters == null || Characters.Count == 0)
            {
                return null;
            }

            // Matches on Id; returns null when no resident matches.
            return Characters.FirstOrDefault(s => s.Id == characterMId);
        }

        public static DormitoryRoomInfo Create(DormitoryRoomVO vo)
        {
            return new DormitoryRoomInfo(vo);
        }
    }
}

/*
 * Turns one dormitory room master row into a view holding the floor, the room number, two
 * background paths and up to two resident characters. Each resident is loaded as a
 * DormitoryCharacterVO. An empty resident list marks the room as vacant.
 */
using System;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 寮部屋Vo
    /// </summary>
    public class DormitoryRoomVO
    {
        /// <summary> 寮部屋階 </summary>
        public int FloorNo { get; private set; }
        /// <summary> 寮部屋番号 </summary>
        public int RoomNo { get; private set; }
        /// <summary> リスト表示用背景パス </summary>
        public string ListBackgroundAssetPath { get; private set; }
        /// <summary> 背景パス </summary>
        public string BackgroundAssetPath { get; private set; }
        /// <summary> キャラクター情報リスト </summary>
        public List<DormitoryCharacterVO> Characters { get; private set; }
        /// <summary> 空室判定 </summary>
        public bool IsVacancyRoom { get { return Characters.Count == 0; } }

        public DormitoryRoomVO(DormitoryRoomMaster master)
        {
            // The floor is the first decimal digit of the room number. For example, room 305 gives
            // floor 3, and a four-digit number such as 1201 gives only 1.
            FloorNo = Int32.Parse(master.RoomNo.ToString().Substring(0, 1));
            RoomNo = master.RoomNo;
            Characters = new List<DormitoryCharacterVO>();
            // Slots are appended in order, so a room with only the second slot set still has that
            // character at index 0.
            if (master.Character1MId.HasValue)
            {
                Characters.Add(new DormitoryCharacterVO(master.Character1MId.Value));
            }
            if (master.Character2MId.HasValue)
            {
                Characters.Add(new DormitoryCharacterVO(master.Character2MId.Value));
            }
            ListBackgroundAssetPath = master.ListBackgroundAssetPath;
            BackgroundAssetPath = master.BackgroundAssetPath;
        }
    }
}

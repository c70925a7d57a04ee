/*
 * Holds the result of a skill strengthen call: coins spent, the coin total afterwards, the updated
 * card, the updated item and mission statistics. Unlike the other strengthen responses, it carries
 * no success type. The object getters return null for a stored object whose ThisIsNotNull is
 * false; the statistics getter sets such entries to null in the stored array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StrengthenStudentSkillResponse : ApiResponseData
    {
        public StrengthenStudentSkillResponse(int consumed_coin, StudentCard updated_student, int updated_coin,
            UserItem updated_item, MissionStatistic[] updated_mission_statistics)
        {
            n = true;
            this.consumed_coin = consumed_coin;
            this.updated_student = updated_student;
            this.updated_coin = updated_coin;
            this.updated_item = updated_item;
            this.updated_mission_statistics = updated_mission_statistics;
        }

        [SerializeField] private int consumed_coin;

        [SerializeField] private StudentCard updated_student;

        [SerializeField] private int updated_coin;

        [SerializeField] private UserItem updated_item;

        [SerializeField] private MissionStatistic[] updated_mission_statistics;


        public int ConsumedCoin
        {
            get => consumed_coin;
            set => consumed_coin = value;
        }

        public StudentCard UpdatedStudent
        {
            get => updated_student.ThisIsNotNull ? updated_student : null;
            set => updated_student = value;
        }

        public int UpdatedCoin
        {
            get => updated_coin;
            set => updated_coin = value;
        }

        public UserItem UpdatedItem
        {
            get => updated_item.ThisIsNotNull ? updated_item : null;
            set => updated_item = value;
        }

        public MissionStatistic[] UpdatedMissionStatistics
        {
            get
            {
                // The cleanup writes into the field itself, so it persists after the getter
                // returns. The array's length never changes.
                for (int i = 0; i < updated_mission_statistics.Length; i++)
                {
                    if (updated_mission_statistics[i] == null || !updated_mission_statistics[i].ThisIsNotNull)
                    {
                        updated_mission_statistics[i] = null;
                    }
                }

                return updated_mission_statistics;
            }

            set => updated_mission_statistics = value;
        }
    }
}

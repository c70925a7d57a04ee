/*
 * Holds the result of the limit break call: coins spent, the coin total afterwards, the updated
 * student card and mission statistics. UpdatedStudent returns null when the stored card's
 * ThisIsNotNull is false. UpdatedMissionStatistics sets such entries to null in the stored array
 * before returning it.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class LimitBreakStudentResponse : ApiResponseData
    {
        public LimitBreakStudentResponse(int consumed_coin, StudentCard updated_student, int updated_coin,
            MissionStatistic[] updated_mission_statistics)
        {
            n = true;
            this.consumed_coin = consumed_coin;
            this.updated_student = updated_student;
            this.updated_coin = updated_coin;
            this.updated_mission_statistics = updated_mission_statistics;
        }

        [SerializeField] private int consumed_coin;

        [SerializeField] private StudentCard updated_student;

        [SerializeField] private int updated_coin;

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

        public MissionStatistic[] UpdatedMissionStatistics
        {
            get
            {
                // The array keeps its length, so a caller counting entries must skip nulls. For
                // example, [m1, m2] where m2 reports false comes back as [m1, null].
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

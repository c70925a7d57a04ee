/*
 * Holds the result of strengthening a student with feed cards: a success type, coins spent, the
 * coin total afterwards, the updated card and mission statistics. It has the same fields as the
 * item-based response except that no item is returned.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StrengthenStudentResponse : ApiResponseData
    {
        public StrengthenStudentResponse(StrengthenResultSuccessType success_type, int consumed_coin,
            StudentCard updated_student, int updated_coin, MissionStatistic[] updated_mission_statistics)
        {
            n = true;
            this.success_type = success_type;
            this.consumed_coin = consumed_coin;
            this.updated_student = updated_student;
            this.updated_coin = updated_coin;
            this.updated_mission_statistics = updated_mission_statistics;
        }

        [SerializeField] private StrengthenResultSuccessType success_type;

        [SerializeField] private int consumed_coin;

        [SerializeField] private StudentCard updated_student;

        [SerializeField] private int updated_coin;

        [SerializeField] private MissionStatistic[] updated_mission_statistics;


        public StrengthenResultSuccessType SuccessType
        {
            get => success_type;
            set => success_type = value;
        }

        public int ConsumedCoin
        {
            get => consumed_coin;
            set => consumed_coin = value;
        }

        public StudentCard UpdatedStudent
        {
            // Returns null instead of the card when the stored card's ThisIsNotNull is false, so
            // callers test for null before using it.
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
                // Rescans the stored array on each read and sets to null any slot that is null or
                // reports ThisIsNotNull false. For example, [m1, m2, m3] where m1 reports false
                // comes back as [null, m2, m3].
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

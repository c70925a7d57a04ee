/*
 * Holds the result of strengthening a student with an item: a success type, coins spent, the coin
 * total afterwards, the updated card, the single updated item and mission statistics.
 * UpdatedStudent and UpdatedItem return null when the stored object's ThisIsNotNull is false.
 * UpdatedMissionStatistics sets such entries to null inside the stored array and returns that
 * array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StrengthenStudentByItemResponse : ApiResponseData
    {
        public StrengthenStudentByItemResponse(StrengthenResultSuccessType success_type, int consumed_coin,
            StudentCard updated_student, int updated_coin, UserItem updated_item,
            MissionStatistic[] updated_mission_statistics)
        {
            n = true;
            this.success_type = success_type;
            this.consumed_coin = consumed_coin;
            this.updated_student = updated_student;
            this.updated_coin = updated_coin;
            this.updated_item = updated_item;
            this.updated_mission_statistics = updated_mission_statistics;
        }

        /// <summary>
        /// The StrengthenResultSuccessType value is stored and returned as it is; this class does
        /// not interpret it.
        /// </summary>
        [SerializeField] private StrengthenResultSuccessType success_type;

        [SerializeField] private int consumed_coin;

        [SerializeField] private StudentCard updated_student;

        [SerializeField] private int updated_coin;

        /// <summary>
        /// Unlike the evolve response, this result carries one UserItem rather than an array.
        /// </summary>
        [SerializeField] private UserItem updated_item;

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
                // Empty arrays pass through untouched. Otherwise the same array comes back with
                // its unusable slots set to null.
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

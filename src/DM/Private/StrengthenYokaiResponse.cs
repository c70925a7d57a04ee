/*
 * Holds the result of strengthening a yokai: a success type, coins spent, the coin total
 * afterwards, the updated YokaiCard and mission statistics. Its fields match the student
 * strengthen response, with YokaiCard in place of the student card.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StrengthenYokaiResponse : ApiResponseData
    {
        public StrengthenYokaiResponse(StrengthenResultSuccessType success_type, int consumed_coin,
            YokaiCard updated_yokai, int updated_coin, MissionStatistic[] updated_mission_statistics)
        {
            n = true;
            this.success_type = success_type;
            this.consumed_coin = consumed_coin;
            this.updated_yokai = updated_yokai;
            this.updated_coin = updated_coin;
            this.updated_mission_statistics = updated_mission_statistics;
        }

        [SerializeField] private StrengthenResultSuccessType success_type;

        [SerializeField] private int consumed_coin;

        [SerializeField] private YokaiCard updated_yokai;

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

        public YokaiCard UpdatedYokai
        {
            // Returns null when the stored YokaiCard's ThisIsNotNull is false, so the caller sees
            // null rather than an unusable card.
            get => updated_yokai.ThisIsNotNull ? updated_yokai : null;
            set => updated_yokai = value;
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
                // Walks the stored array, sets null or unusable entries to null in place, and
                // returns the same array. Two entries that both report false come back as [null,
                // null], not as an empty array.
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

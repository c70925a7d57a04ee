/*
 * Holds the result of the evolve call: coins spent, the coin total afterwards, the updated student
 * card, updated items, the updated album and mission statistics. The object getters return null in
 * place of a stored object whose ThisIsNotNull is false. The two array getters instead walk their
 * stored arrays, set each such entry to null, and return the same array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class EvolveStudentResponse : ApiResponseData
    {
        public EvolveStudentResponse(int consumed_coin, StudentCard updated_student, int updated_coin,
            UserItem[] updated_items, StudentCardAlbum updated_student_album,
            MissionStatistic[] updated_mission_statistics)
        {
            n = true;
            this.consumed_coin = consumed_coin;
            this.updated_student = updated_student;
            this.updated_coin = updated_coin;
            this.updated_items = updated_items;
            this.updated_student_album = updated_student_album;
            this.updated_mission_statistics = updated_mission_statistics;
        }

        /// <summary>
        /// consumed_coin and updated_coin are separate fields; this class never computes one from
        /// the other.
        /// </summary>
        [SerializeField] private int consumed_coin;

        [SerializeField] private StudentCard updated_student;

        [SerializeField] private int updated_coin;

        [SerializeField] private UserItem[] updated_items;

        [SerializeField] private StudentCardAlbum updated_student_album;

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

        public UserItem[] UpdatedItems
        {
            get
            {
                // Every read rescans the array. Slots already set to null stay null, so repeated
                // reads give the same result.
                for (int i = 0; i < updated_items.Length; i++)
                {
                    if (updated_items[i] == null || !updated_items[i].ThisIsNotNull)
                    {
                        updated_items[i] = null;
                    }
                }

                return updated_items;
            }

            set => updated_items = value;
        }

        public StudentCardAlbum UpdatedStudentAlbum
        {
            // The album follows the same rule as the student card: null comes back when its
            // ThisIsNotNull is false.
            get => updated_student_album.ThisIsNotNull ? updated_student_album : null;
            set => updated_student_album = value;
        }

        public MissionStatistic[] UpdatedMissionStatistics
        {
            get
            {
                // Same cleanup for the statistics. Four entries where the last is null come back
                // as four slots, with the fourth still null.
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

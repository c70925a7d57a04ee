/*
 * Carries the result of gaining mission rewards: updated mission statistics, the user's status,
 * and arrays of updated items, student and yokai cards, and their albums. The constructor stores
 * every argument without copying. Each array getter overwrites, in place, entries that are null or
 * whose ThisIsNotNull is false with null, then returns that same array. The UserStatus getter
 * returns null instead of an object reporting ThisIsNotNull false. Because the scrub changes the
 * stored arrays, repeated reads see slots already cleared.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class MissionGainRewardsResponse : ApiResponseData
    {
        [SerializeField]
        MissionStatistic[] updated_mission_statistics;

        [SerializeField]
        UserStatus updated_user_status;

        [SerializeField]
        UserItem[] updated_items;

        [SerializeField]
        StudentCard[] updated_students;

        [SerializeField]
        StudentCardAlbum[] updated_student_albums;

        [SerializeField]
        YokaiCard[] updated_yokais;

        [SerializeField]
        YokaiCardAlbum[] updated_yokai_albums;
        /// <summary>
        /// Constructor
        /// </summary>
        public MissionGainRewardsResponse(MissionStatistic[] updated_mission_statistics, UserStatus updated_user_status, UserItem[] updated_items, StudentCard[] updated_students, StudentCardAlbum[] updated_student_albums, YokaiCard[] updated_yokais, YokaiCardAlbum[] updated_yokai_albums)
        {
            // n is set first. The seven reference arguments are then stored as given, so the
            // arrays are shared with the caller.
            n = true;
            this.updated_mission_statistics = updated_mission_statistics;
            this.updated_user_status = updated_user_status;
            this.updated_items = updated_items;
            this.updated_students = updated_students;
            this.updated_student_albums = updated_student_albums;
            this.updated_yokais = updated_yokais;
            this.updated_yokai_albums = updated_yokai_albums;
        }
        /// <summary>
        /// updated_mission_statistics
        /// </summary>
        public MissionStatistic[] UpdatedMissionStatistics
        {
            get {
                // The loop bound is the stored array's length, so the field must not be null. An
                // empty array returns at once, unchanged.
                for (var i = 0; i < updated_mission_statistics.Length; i++)
                {
                    if(updated_mission_statistics[i] == null || ! updated_mission_statistics[i].ThisIsNotNull)
                        updated_mission_statistics[i] = null;
                }
                return updated_mission_statistics;
            }
            set { this.updated_mission_statistics = value;}
        }
        /// <summary>
        /// updated_user_status
        /// </summary>
        public UserStatus UpdatedUserStatus
        {
            // The field must hold an object, since ThisIsNotNull is read on it directly. An object
            // reporting false becomes null for the caller, while the field still keeps it.
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { this.updated_user_status = value;}
        }
        /// <summary>
        /// updated_items
        /// </summary>
        public UserItem[] UpdatedItems
        {
            get {
                // This is the same in-place scrub as the statistics. For {x, null, y} with
                // y.ThisIsNotNull false, the result is {x, null, null}, and the field now holds
                // that array.
                for (var i = 0; i < updated_items.Length; i++)
                {
                    if(updated_items[i] == null || ! updated_items[i].ThisIsNotNull)
                        updated_items[i] = null;
                }
                return updated_items;
            }
            set { this.updated_items = value;}
        }
        /// <summary>
        /// updated_students
        /// </summary>
        public StudentCard[] UpdatedStudents
        {
            get {
                // Entries are only set to null, never removed. The array keeps its length, and
                // callers must skip the null slots.
                for (var i = 0; i < updated_students.Length; i++)
                {
                    if(updated_students[i] == null || ! updated_students[i].ThisIsNotNull)
                        updated_students[i] = null;
                }
                return updated_students;
            }
            set { this.updated_students = value;}
        }
        /// <summary>
        /// updated_student_albums
        /// </summary>
        public StudentCardAlbum[] UpdatedStudentAlbums
        {
            get {
                for (var i = 0; i < updated_student_albums.Length; i++)
                {
                    if(updated_student_albums[i] == null || ! updated_student_albums[i].ThisIsNotNull)
                        updated_student_albums[i] = null;
                }
                return updated_student_albums;
            }
            set { this.updated_student_albums = value;}
        }
        /// <summary>
        /// updated_yokais
        /// </summary>
        public YokaiCard[] UpdatedYokais
        {
            get {
                for (var i = 0; i < updated_yokais.Length; i++)
                {
                    if(updated_yokais[i] == null || ! updated_yokais[i].ThisIsNotNull)
                        updated_yokais[i] = null;
                }
                return updated_yokais;
            }
            set { this.updated_yokais = value;}
        }
        /// <summary>
        /// updated_yokai_albums
        /// </summary>
        public YokaiCardAlbum[] UpdatedYokaiAlbums
        {
            get {
                // The returned array is the field itself, so a caller writing into it changes this
                // response.
                for (var i = 0; i < updated_yokai_albums.Length; i++)
                {
                    if(updated_yokai_albums[i] == null || ! updated_yokai_albums[i].ThisIsNotNull)
                        updated_yokai_albums[i] = null;
                }
                return updated_yokai_albums;
            }
            set { this.updated_yokai_albums = value;}
        }
    }
}

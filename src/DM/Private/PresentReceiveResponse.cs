/*
 * Carries the result of receiving presents: the received ids, the present entries, and the user's
 * updated status, items, student and yokai cards, and their albums. The constructor stores
 * everything without copying. receive_present_ids is returned as is, while each object array
 * getter replaces, in place, entries that are null or report ThisIsNotNull false with null.
 * UpdatedUserStatus returns null for a status reporting ThisIsNotNull false. The fields after
 * presents match those of MissionGainRewardsResponse, without the mission statistics.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class PresentReceiveResponse : ApiResponseData
    {
        /// <summary>
        /// This is a plain long array, so its getter has no ThisIsNotNull scrub and returns the
        /// field untouched.
        /// </summary>
        [SerializeField]
        long[] receive_present_ids;

        [SerializeField]
        PresentItem[] presents;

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
        public PresentReceiveResponse(long[] receive_present_ids, PresentItem[] presents, UserStatus updated_user_status, UserItem[] updated_items, StudentCard[] updated_students, StudentCardAlbum[] updated_student_albums, YokaiCard[] updated_yokais, YokaiCardAlbum[] updated_yokai_albums)
        {
            // The eight arguments map to fields in declaration order. The last six follow the same
            // order as in MissionGainRewardsResponse.
            n = true;
            this.receive_present_ids = receive_present_ids;
            this.presents = presents;
            this.updated_user_status = updated_user_status;
            this.updated_items = updated_items;
            this.updated_students = updated_students;
            this.updated_student_albums = updated_student_albums;
            this.updated_yokais = updated_yokais;
            this.updated_yokai_albums = updated_yokai_albums;
        }
        /// <summary>
        /// receive_present_ids
        /// </summary>
        public long[] ReceivePresentIds
        {
            get { return receive_present_ids;}
            set { this.receive_present_ids = value;}
        }
        /// <summary>
        /// presents
        /// </summary>
        public PresentItem[] Presents
        {
            get {
                // The field must not be null, and an empty array returns at once. Null or
                // ThisIsNotNull-false entries become null slots, so the length stays the same.
                for (var i = 0; i < presents.Length; i++)
                {
                    if(presents[i] == null || ! presents[i].ThisIsNotNull)
                        presents[i] = null;
                }
                return presents;
            }
            set { this.presents = value;}
        }
        /// <summary>
        /// updated_user_status
        /// </summary>
        public UserStatus UpdatedUserStatus
        {
            // The field must hold an object, as ThisIsNotNull is read on it directly. The stored
            // field is left unchanged when null is returned.
            get { return updated_user_status.ThisIsNotNull ? updated_user_status : null; }
            set { this.updated_user_status = value;}
        }
        /// <summary>
        /// updated_items
        /// </summary>
        public UserItem[] UpdatedItems
        {
            get {
                // This is the same in-place scrub as Presents, so callers must skip null slots
                // rather than expect a compacted array.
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
                // The returned array is the field itself, so a second read sees the slots the
                // first read cleared.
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
                // For {y1, y2} where y1 reports ThisIsNotNull false, the result is {null, y2}.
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

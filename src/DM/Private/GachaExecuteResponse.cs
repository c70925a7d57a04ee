/*
 * Collects everything a gacha run returns: the acquired items, points gained, a present-box flag,
 * and updated user status, items, student and yokai cards and albums, and mission statistics.
 * Every array getter walks its array and writes null over entries that are null or whose
 * ThisIsNotNull is false, modifying the stored array, and UpdatedUserStatus returns null for an
 * unset object. Callers then need only null checks, and repeated reads see the already-cleaned
 * array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class GachaExecuteResponse : ApiResponseData
	{
		[SerializeField]
		private GachaAcquired[] acquired;
		/// <summary>
		/// Plain int with no clamping or overflow check in this class.
		/// </summary>
		[SerializeField]
		private int gained_enishi_point;
		/// <summary>
		/// Only a flag; this response carries no list of the items it refers to.
		/// </summary>
		[SerializeField]
		private bool exist_move_to_present_box;
		/// <summary>
		/// A single object rather than an array, so its getter checks one ThisIsNotNull flag
		/// instead of looping.
		/// </summary>
		[SerializeField]
		private UserStatus updated_user_status;
		[SerializeField]
		private UserItem[] updated_items;
		[SerializeField]
		private StudentCard[] updated_students;
		[SerializeField]
		private StudentCardAlbum[] updated_student_albums;
		[SerializeField]
		private YokaiCard[] updated_yokais;
		[SerializeField]
		private YokaiCardAlbum[] updated_yokai_albums;
		[SerializeField]
		private MissionStatistic[] updated_mission_statistics;
		
		public GachaExecuteResponse(
			GachaAcquired[] acquired,
			int gained_enishi_point,
			bool exist_move_to_present_box,
			UserStatus updated_user_status,
			UserItem[] updated_items,
			StudentCard[] updated_students,
			StudentCardAlbum[] updated_student_albums,
			YokaiCard[] updated_yokais,
			YokaiCardAlbum[] updated_yokai_albums,
			MissionStatistic[] updated_mission_statistics)
		{
			this.ThisIsNotNull = true;
			this.acquired = acquired;
			this.gained_enishi_point = gained_enishi_point;
			this.exist_move_to_present_box = exist_move_to_present_box;
			this.updated_user_status = updated_user_status;
			this.updated_items = updated_items;
			this.updated_students = updated_students;
			this.updated_student_albums = updated_student_albums;
			this.updated_yokais = updated_yokais;
			this.updated_yokai_albums = updated_yokai_albums;
			this.updated_mission_statistics = updated_mission_statistics;
		}
		

		/// <summary>
		/// Trace: acquired = [x, y, null] with y's ThisIsNotNull false returns [x, null, null], and
		/// the field now holds that same modified array.
		/// </summary>
		public GachaAcquired[] Acquired
		{
			get
			{
				for (int i=0; i < this.acquired.Length; i++)
				{
					if( this.acquired[i] == null || !this.acquired[i].ThisIsNotNull )
					{
						this.acquired[i] = null;
					}
				}
				
				return this.acquired;
			}
			set { this.acquired = value; }
		}
		public int GainedEnishiPoint
		{
			get { return this.gained_enishi_point; }
			set { this.gained_enishi_point = value; }
		}
		public bool ExistMoveToPresentBox
		{
			get { return this.exist_move_to_present_box; }
			set { this.exist_move_to_present_box = value; }
		}
		public UserStatus UpdatedUserStatus
		{
			// Returns null instead of an instance whose ThisIsNotNull is false, keeping an absent
			// status apart from a real one.
			get { return this.updated_user_status.ThisIsNotNull ? this.updated_user_status : null; }
			set { this.updated_user_status = value; }
		}
		/// <summary>
		/// Same clearing loop as Acquired; the other updated_* getters below repeat it for their
		/// own arrays.
		/// </summary>
		public UserItem[] UpdatedItems
		{
			get
			{
				for (int i=0; i < this.updated_items.Length; i++)
				{
					if( this.updated_items[i] == null || !this.updated_items[i].ThisIsNotNull )
					{
						this.updated_items[i] = null;
					}
				}
				
				return this.updated_items;
			}
			set { this.updated_items = value; }
		}
		public StudentCard[] UpdatedStudents
		{
			get
			{
				for (int i=0; i < this.updated_students.Length; i++)
				{
					if( this.updated_students[i] == null || !this.updated_students[i].ThisIsNotNull )
					{
						this.updated_students[i] = null;
					}
				}
				
				return this.updated_students;
			}
			set { this.updated_students = value; }
		}
		public StudentCardAlbum[] UpdatedStudentAlbums
		{
			get
			{
				for (int i=0; i < this.updated_student_albums.Length; i++)
				{
					if( this.updated_student_albums[i] == null || !this.updated_student_albums[i].ThisIsNotNull )
					{
						this.updated_student_albums[i] = null;
					}
				}
				
				return this.updated_student_albums;
			}
			set { this.updated_student_albums = value; }
		}
		public YokaiCard[] UpdatedYokais
		{
			get
			{
				for (int i=0; i < this.updated_yokais.Length; i++)
				{
					if( this.updated_yokais[i] == null || !this.updated_yokais[i].ThisIsNotNull )
					{
						this.updated_yokais[i] = null;
					}
				}
				
				return this.updated_yokais;
			}
			set { this.updated_yokais = value; }
		}
		public YokaiCardAlbum[] UpdatedYokaiAlbums
		{
			get
			{
				for (int i=0; i < this.updated_yokai_albums.Length; i++)
				{
					if( this.updated_yokai_albums[i] == null || !this.updated_yokai_albums[i].ThisIsNotNull )
					{
						this.updated_yokai_albums[i] = null;
					}
				}
				
				return this.updated_yokai_albums;
			}
			set { this.updated_yokai_albums = value; }
		}
		/// <summary>
		/// Last of the cleaning getters; its setter, like the other setters here, stores the given
		/// array without checks.
		/// </summary>
		public MissionStatistic[] UpdatedMissionStatistics
		{
			get
			{
				for (int i=0; i < this.updated_mission_statistics.Length; i++)
				{
					if( this.updated_mission_statistics[i] == null || !this.updated_mission_statistics[i].ThisIsNotNull )
					{
						this.updated_mission_statistics[i] = null;
					}
				}
				
				return this.updated_mission_statistics;
			}
			set { this.updated_mission_statistics = value; }
		}
	}
}

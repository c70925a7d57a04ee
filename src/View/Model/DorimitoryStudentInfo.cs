/*
 * Models the characters shown in dormitory rooms. A shared abstract base stores the absence text
 * and the existence and new flags, and builds pose and profile info from the character data that
 * each subclass supplies. DormitoryStudentInfo belongs to a DormitoryRoomInfo, which it asks for
 * its roommate, and it can also stand in for an empty bed. DormitoryYokaiInfo adds an asset path
 * and a character id. In both subclasses UpdateCharacterInfo swaps only the held data and rebuilds
 * CareInfo; everything passed to the base constructor keeps its original value.
 */
using Product.DM;

namespace Product.View.Model
{
    public abstract class DomitoryCharacterBaseInfo : CharacterInfo, IDormitoryCharacterInfo
    {
        protected DomitoryCharacterBaseInfo(string absenceText, bool isExist, bool isNew, int id, string name, CharacterType characterType) :
            base(id, name, characterType)
        {
            AbsenceText = absenceText;
            IsExist = isExist;
            IsNew = isNew;
            IsVacancy = false;
        }

        #region --- property ---

        public DormitoryCharacterCareInfo CareInfo
        {
            get;
            protected set;
        }

        public virtual string EnterVoicePath
        {
            // Returns null when the character is absent or has no enter voice.
            get { return (IsExist && (CharacterVO.EnterVoice != null)) ? CharacterVO.EnterVoice.AssetPath : null; }
        }

        public bool IsExist
        {
            get;
            private set;
        }

        public bool IsNew
        {
            get;
            private set;
        }

        public bool IsVacancy
        {
            get;
            protected set;
        }

        public string AbsenceText
        {
            get;
            private set;
        }

        #endregion

        public CharacterPoseInfo GetPoseInfo(ResourceCacheKey key)
        {
            // Returns null when there is no character data to pose.
            if (CharacterVO == null)
            {
                return null;
            }

            return new CharacterPoseInfo(CharacterVO, key);
        }

        public ICharacterProfileInfo GetProfileInfo()
        {
            ICharacterProfileInfo info = null;

            // Only Student and yokai-side types have profiles; CharacterType.Other throws, and
            // every other non-Student type builds a YokaiProfileInfo.
            if (CharacterVO.CharacterType==CharacterType.Other)
            {
                throw new System.Exception("Invalid CharacterType !!");
            }

            if(CharacterVO.CharacterType==CharacterType.Student)
            {
                info = new StudentProfileInfo(CharacterVO.Id);
            }
            else
            {
                info = new YokaiProfileInfo(CharacterVO.Id);;
            }

            return info;
        }

        protected abstract DormitoryCharacterVO CharacterVO { get;}
        public abstract void UpdateCharacterInfo(DormitoryCharacterVO characterVO);
    }

    public sealed class DormitoryStudentInfo : DomitoryCharacterBaseInfo
    {
        private DormitoryCharacterVO vo;
        private DormitoryRoomInfo myRoom;
        /// <summary>
        /// Base for the synthetic ids given to vacant beds, which keeps them apart from real
        /// character ids.
        /// </summary>
        private const int BaseVacancyId = 90000;

        public DormitoryStudentInfo(DormitoryRoomInfo room, DormitoryCharacterVO vo) :
            this(
                room:room,
                id: vo.Id,
                name: vo.Name,
                characterType: vo.CharacterType,
                absenceText: vo.AbsenceText,
                isExist: vo.IsExist,
                isNew: vo.IsNew,
                isVacancy: false,
                careInfo: DormitoryCharacterCareInfo.Create(vo.CareInfo)
                ,iconPath: PathUtil.GetMiniCharacterPath(vo.Id, CharacterExpressionType.Normal))
        {
            this.vo = vo;
            // Reassigns CareInfo from the same care data after the chained constructor has run.
            CareInfo = DormitoryCharacterCareInfo.Create(vo.CareInfo);
        }

        private DormitoryStudentInfo(DormitoryRoomInfo room, int id, string name, CharacterType characterType, string absenceText, bool isExist, bool isNew, bool isVacancy, DormitoryCharacterCareInfo careInfo, string iconPath) :
            base(absenceText:absenceText, isExist:isExist, isNew: isNew, id:(isVacancy == false) ? id : BaseVacancyId + room.RoomNo, name:name, characterType:characterType)
        {
            IsVacancy = isVacancy;
            CareInfo = careInfo;
            IconPath = iconPath;
            myRoom = room;
        }

        #region --- property ---

        /// <summary>
        /// Asks the owning room each time it is read, so it reflects the room's current Characters
        /// list.
        /// </summary>
        public DormitoryStudentInfo PartnerInfo
        {
            get { return myRoom.GetPartnerInfo(this); }
        }

        public string IconPath
        {
            get; private set;
        }

        public override string EnterVoicePath
        {
            get
            {
                // The IsExist and IsVacancy checks come first, so a vacant bed, whose vo is null,
                // returns null without touching vo.
                return IsExist == false || IsVacancy || vo.EnterVoice==null ? null : vo.EnterVoice.AssetPath;
            }
        }

        public bool IsInCoolTime
        {
            get
            {
                // Reads live from vo, so it follows the latest UpdateCharacterInfo; false when vo
                // is null, as for a vacant bed.
                return vo !=null && vo.CareInfo.IsInCoolTime;
            }
        }

        public bool IsExistPartner
        {
            get { return (PartnerInfo != null) && PartnerInfo.IsExist; }
        }

        protected override DormitoryCharacterVO CharacterVO
        {
            get { return vo; }
        }

        #endregion

        public static DormitoryStudentInfo Create( DormitoryRoomInfo room,DormitoryCharacterVO vo)
        {
            return new DormitoryStudentInfo(room,vo);
        }

        /// <summary>
        /// Builds a placeholder for an empty bed: localized vacant-room name, type Other, not
        /// present, no care info, no icon, and no character data.
        /// </summary>
        public static DormitoryStudentInfo CreateVacancyMan(DormitoryRoomInfo room)
        {
            return new DormitoryStudentInfo(room: room, id: -1, name: Localizer.Localize("UI_TITLE_VACANT_ROOM"), characterType: CharacterType.Other, absenceText: string.Empty, isExist: false, isNew: false, isVacancy: true, careInfo: null, iconPath: null);
        }

        /// <summary>
        /// Replaces the character data and rebuilds CareInfo; IsExist, IsNew, AbsenceText, Id and
        /// the name keep their constructed values.
        /// </summary>
        public override void UpdateCharacterInfo(DormitoryCharacterVO characterVO)
        {
            this.vo = characterVO;
            CareInfo = DormitoryCharacterCareInfo.Create(vo.CareInfo);
        }
    }

    public sealed class DormitoryYokaiInfo : DomitoryCharacterBaseInfo
    {
        #region --- field ---
        private DormitoryCharacterVO vo;
        #endregion

        #region --- property ---

        public int CharacterId
        {
            // Comes from the current data, so after an update it can differ from the Id passed to
            // the base constructor.
            get { return vo.Id; }
        }

        public string AssetPath
        {
            get;
            private set;
        }

        public bool IsInCoolTime
        {
            get
            {
                return vo != null && vo.CareInfo.IsInCoolTime;
            }
        }

        protected override DormitoryCharacterVO CharacterVO
        {
            get { return vo; }
        }

        #endregion

        public DormitoryYokaiInfo(DormitoryCharacterVO vo) :
            base(vo.AbsenceText, vo.IsExist, vo.IsNew, vo.Id, vo.Name, vo.CharacterType)
        {
            this.vo = vo;
            AssetPath = PathUtil.GetCharacterPartPath(vo);
            CareInfo = DormitoryCharacterCareInfo.Create(vo.CareInfo);
        }

        public override void UpdateCharacterInfo(DormitoryCharacterVO characterVO)
        {
            this.vo = characterVO;
            CareInfo = DormitoryCharacterCareInfo.Create(vo.CareInfo);
        }
    }
}

/*
 * Turns rows of m_character in the "default" SQLite database into read-only character profile
 * records. Get selects one row by id, and GetList takes an optional clause. Both apply one fixed
 * column mapping. Most text columns are stored raw in lower-case properties and exposed through
 * upper-case twins that run Localizer.Localize on every read. Integers, the two enums and the
 * is_jump flag are decoded once, when the row is loaded.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class CharacterMaster
    {
        public CharacterMaster(int id, string name, string kana, CharacterType characterType, string cv, string theme, string height, string talent, string description, string roomNo, CharacterBelongType belongType, string grade, string birthday, string yokaiType, string favorite, string routine, bool isJump, int detailScale, string dormitoryAbsenceText)
        {
            this.Id = id;
            // name, kana, cv, theme, height, talent, description, roomNo, grade, birthday,
            // yokaiType, favorite, routine and dormitoryAbsenceText keep the column text
            // unchanged, and each upper-case counterpart returns Localizer.Localize of that text.
            this.name = name;
            this.kana = kana;
            // CharacterType and BelongType are cast from the column integer, and an integer with
            // no named enum member still converts and is kept as it is.
            this.CharacterType = characterType;
            this.cv = cv;
            this.theme = theme;
            this.height = height;
            this.talent = talent;
            this.description = description;
            // room_no, height and birthday are read as TEXT, so they are held as strings and are
            // not parsed into numbers or dates.
            this.roomNo = roomNo;
            this.BelongType = belongType;
            this.grade = grade;
            this.birthday = birthday;
            this.yokaiType = yokaiType;
            this.favorite = favorite;
            this.routine = routine;
            // IsJump and DetailScale have no localized form; they are plain values decoded from
            // INTEGER columns.
            this.IsJump = isJump;
            this.DetailScale = detailScale;
            this.dormitoryAbsenceText = dormitoryAbsenceText;
        }

        /// <summary>
        /// 指定した id に一致するレコードを返す
        /// 一致するレコードがなければ null を返す
        /// </summary>
        public static CharacterMaster Get(int id)
        {
            string query = "SELECT * FROM m_character WHERE id = {0}";
            // The id is formatted as a bare integer, so id 4 yields WHERE id = 4.
            query = string.Format(query, id);

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            // Null comes back when no row matches, and with several matches the first row returned
            // wins.
            if (results.Count == 0) { return null; }

            Dictionary<string, object> result = results[0];

            // INTEGER columns arrive boxed as long, so each is unboxed to long before narrowing to
            // int, CharacterType or CharacterBelongType, and they must be non-NULL since unboxing
            // a null throws; is_jump becomes false only for 0 and true for any other value, such
            // as 1 or 5.
            return new CharacterMaster(
                (int)(long)result["id"],
                (string)result["name"],
                (string)result["kana"],
                (CharacterType)(int)(long)result["character_type"],
                (string)result["cv"],
                (string)result["theme"],
                (string)result["height"],
                (string)result["talent"],
                (string)result["description"],
                (string)result["room_no"],
                (CharacterBelongType)(int)(long)result["belong_type"],
                (string)result["grade"],
                (string)result["birthday"],
                (string)result["yokai_type"],
                (string)result["favorite"],
                (string)result["routine"],
                ((long)result["is_jump"] == 0) ? false : true,
                (int)(long)result["detail_scale"],
                (string)result["dormitory_absence_text"]);
        }

        /// <summary>
        /// 指定した条件 (任意) に一致するレコードのリストを返す
        /// 
        /// @param condition (任意) WHERE 句、ORDER BY 句など
        /// </summary>
        public static List<CharacterMaster> GetList(string condition = null)
        {
            string query;

            // The clause is appended verbatim after the table name, so it carries its own keyword,
            // such as WHERE belong_type = 1 ORDER BY id; null or empty reads the whole table.
            if (string.IsNullOrEmpty(condition)) { query = "SELECT * FROM m_character"; }
            else { query = string.Format("SELECT * FROM m_character {0}", condition); }

            List<Dictionary<string, object>> results = SqliteDB.Get("default").ExecuteQuery(query);

            List<CharacterMaster> list = new List<CharacterMaster>();

            // Each row goes through the same mapping as Get, and records keep query order; an
            // empty result gives an empty list.
            for (int i = 0, size = results.Count; i < size; i++)
            {
                Dictionary<string, object> result = results[i];

                list.Add(new CharacterMaster(
                (int)(long)result["id"],
                (string)result["name"],
                (string)result["kana"],
                (CharacterType)(int)(long)result["character_type"],
                (string)result["cv"],
                (string)result["theme"],
                (string)result["height"],
                (string)result["talent"],
                (string)result["description"],
                (string)result["room_no"],
                (CharacterBelongType)(int)(long)result["belong_type"],
                (string)result["grade"],
                (string)result["birthday"],
                (string)result["yokai_type"],
                (string)result["favorite"],
                (string)result["routine"],
                ((long)result["is_jump"] == 0) ? false : true,
                (int)(long)result["detail_scale"],
                (string)result["dormitory_absence_text"]));
            }

            return list;
        }

        // id
        public int Id { get; private set; }

        // name カラム (TEXT)
        public string name { get; private set; }

        // name カラム (TEXT)
        public string Name { get { return Localizer.Localize(name); } }

        // kana カラム (TEXT)
        public string kana { get; private set; }

        // kana カラム (TEXT)
        public string Kana { get { return Localizer.Localize(kana); } }

        // character_type カラム (INTEGER)
        public CharacterType CharacterType { get; private set; }

        // cv カラム (TEXT)
        public string cv { get; private set; }

        // cv カラム (TEXT)
        public string Cv { get { return Localizer.Localize(cv); } }

        // theme カラム (TEXT)
        public string theme { get; private set; }

        // theme カラム (TEXT)
        public string Theme { get { return Localizer.Localize(theme); } }

        // height カラム (TEXT)
        public string height { get; private set; }

        // height カラム (TEXT)
        public string Height { get { return Localizer.Localize(height); } }

        // talent カラム (TEXT)
        public string talent { get; private set; }

        // talent カラム (TEXT)
        public string Talent { get { return Localizer.Localize(talent); } }

        // description カラム (TEXT)
        public string description { get; private set; }

        // description カラム (TEXT)
        public string Description { get { return Localizer.Localize(description); } }

        // room_no カラム (TEXT)
        public string roomNo { get; private set; }

        // room_no カラム (TEXT)
        public string RoomNo { get { return Localizer.Localize(roomNo); } }

        // belong_type カラム (INTEGER)
        public CharacterBelongType BelongType { get; private set; }

        // grade カラム (TEXT)
        public string grade { get; private set; }

        // grade カラム (TEXT)
        public string Grade { get { return Localizer.Localize(grade); } }

        // birthday カラム (TEXT)
        public string birthday { get; private set; }

        // birthday カラム (TEXT)
        public string Birthday { get { return Localizer.Localize(birthday); } }

        // yokai_type カラム (TEXT)
        public string yokaiType { get; private set; }

        // yokai_type カラム (TEXT)
        public string YokaiType { get { return Localizer.Localize(yokaiType); } }

        // favorite カラム (TEXT)
        public string favorite { get; private set; }

        // favorite カラム (TEXT)
        public string Favorite { get { return Localizer.Localize(favorite); } }

        // routine カラム (TEXT)
        public string routine { get; private set; }

        // routine カラム (TEXT)
        public string Routine { get { return Localizer.Localize(routine); } }

        // is_jump カラム (INTEGER)
        public bool IsJump { get; private set; }

        // detail_scale カラム (INTEGER)
        public int DetailScale { get; private set; }

        // dormitory_absence_text カラム (TEXT)
        public string dormitoryAbsenceText { get; private set; }

        // dormitory_absence_text カラム (TEXT)
        public string DormitoryAbsenceText { get { return Localizer.Localize(dormitoryAbsenceText); } }
    }
}

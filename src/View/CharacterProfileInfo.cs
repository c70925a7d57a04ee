/*
 * Two ICharacterProfileInfo classes build display-ready profile data from a CharacterProfileVO for
 * a character master id. They hold name, kana, belong type, part asset path, a localized voice
 * line, six label/value rows for a grid, and a description. The yokai class fills the last three
 * rows with category, favorite and routine. The student class uses a localized affiliation with
 * grade, birthday and room number. GetPoseInfo in both returns the default pose wrapped with the
 * caller's cache key.
 */
using System;
using Product.DM;

namespace Product.View
{
    /// <summary>
    /// キャラクタープロフィール情報
    /// </summary>
    public class YokaiProfileInfo : ICharacterProfileInfo
    {
        /// <summary>
        /// The character m identifier.
        /// </summary>
        private int characterMId;

        /// <summary>
        /// キャラクタープロフィール情報
        /// </summary>
        public YokaiProfileInfo(int characterMId)
        {
            var vo = new CharacterProfileVO(characterMId);
            // The stored id comes from the loaded record, and GetPoseInfo later uses it to look up
            // the pose.
            this.characterMId = vo.Id;
            Name = vo.Name;
            Kana = vo.Kana;
            Belong = vo.BelongType;
            // The part path is built from the constructor argument, not from vo.Id.
            AssetPath = PathUtil.GetCharacterPartPath(characterMId);
            // The localized voice label and the raw voice-cast value are joined directly, with no
            // separator added.
            Cv = Localizer.Localize("UI_TITLE_CHARACTER_VOICE") + vo.Cv;
            // Each pair holds a localization key for the label and the raw master value. The row
            // order here is the order the grid receives.
            DataList = new[] {
                Tuple<string, string>.Get("UI_TITLE_THEME", vo.Theme),
                Tuple<string, string>.Get("UI_TITLE_HEIGHT", vo.Height),
                Tuple<string, string>.Get("UI_TITLE_SPECIAL_SKILL", vo.Talent),
                Tuple<string, string>.Get("UI_TITLE_MONSTER_CATEGORY", vo.YokaiType),
                Tuple<string, string>.Get("UI_TITLE_MONSTER_FAVORITE", vo.Favorite),
                Tuple<string, string>.Get("UI_TITLE_MONSTER_ROUTINE", vo.Routine)
            };
            Description = vo.Description;
        }

        /// <summary>
        /// 名前.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 名前(カナ).
        /// </summary>
        public string Kana { get; private set; }

        /// <summary>
        /// cv名前.
        /// </summary>
        public string Cv { get; private set; }

        /// <summary>
        /// キャラクター所属.
        /// </summary>
        public CharacterBelongType Belong { get; private set; }

        /// <summary>
        /// アセットパス.
        /// </summary>
        public string AssetPath { get; private set; }

        /// <summary>
        /// グリッドリストリスト.
        /// </summary>
        public Tuple<string, string>[] DataList { get; private set; }

        /// <summary>
        /// ディスクリプション.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// ポーズ情報の取得.
        /// </summary>
        /// <returns>The pose info.</returns>
        public CharacterPoseInfo GetPoseInfo(ResourceCacheKey cacheKey)
        {
            // A new pose record and wrapper are built on every call, always for DefaultDefault.
            // Sprites are loaded only when PoseTex or FaceTex is read.
            return new CharacterPoseInfo(new CharacterPoseVO(characterMId, CharacterPoseType.DefaultDefault), cacheKey);
        }
    }

    /// <summary>
    /// キャラクタープロフィール情報
    /// </summary>
    public class StudentProfileInfo : ICharacterProfileInfo
    {
        /// <summary>
        /// The character m identifier.
        /// </summary>
        private int characterMId;

        /// <summary>
        /// キャラクタープロフィール情報
        /// </summary>
        public StudentProfileInfo(int characterMId)
        {
            var vo = new CharacterProfileVO(characterMId);
            this.characterMId = vo.Id;
            Name = vo.Name;
            Kana = vo.Kana;
            Belong = vo.BelongType;
            AssetPath = PathUtil.GetCharacterPartPath(characterMId);
            // The belong type is turned into a dictionary key and localized. The result is joined
            // with vo.Grade by a single space in the affiliation row below.
            var belong = Localizer.Localize(vo.BelongType.ToDicKey());
            Cv = Localizer.Localize("UI_TITLE_CHARACTER_VOICE") + vo.Cv;
            DataList = new[] {
                Tuple<string, string>.Get("UI_TITLE_THEME", vo.Theme),
                Tuple<string, string>.Get("UI_TITLE_HEIGHT", vo.Height),
                Tuple<string, string>.Get("UI_TITLE_SPECIAL_SKILL", vo.Talent),
                Tuple<string, string>.Get("UI_TITLE_AFFILIATION", belong + " " + vo.Grade),
                Tuple<string, string>.Get("UI_TITLE_BIRTHDAY", vo.Birthday),
                Tuple<string, string>.Get("UI_TITLE_ROOM_NUMBER", vo.RoomNo)
            };
            Description = vo.Description;
        }

        /// <summary>
        /// 名前.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 名前(カナ).
        /// </summary>
        public string Kana { get; private set; }

        /// <summary>
        /// cv名前.
        /// </summary>
        public string Cv { get; private set; }

        /// <summary>
        /// キャラクター所属.
        /// </summary>
        public CharacterBelongType Belong { get; private set; }

        /// <summary>
        /// アセットパス.
        /// </summary>
        public string AssetPath { get; private set; }

        /// <summary>
        /// グリッドリストリスト.
        /// </summary>
        public Tuple<string, string>[] DataList { get; private set; }

        /// <summary>
        /// ディスクリプション.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// ポーズ情報の取得.
        /// </summary>
        /// <returns>The pose info.</returns>
        public CharacterPoseInfo GetPoseInfo(ResourceCacheKey cacheKey)
        {
            // Same as the yokai class: a fresh DefaultDefault pose is built for each call, with
            // the caller's cache key.
            return new CharacterPoseInfo(new CharacterPoseVO(characterMId, CharacterPoseType.DefaultDefault), cacheKey);
        }
    }
}

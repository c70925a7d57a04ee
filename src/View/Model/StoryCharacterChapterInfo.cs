/*
 * Converts a story chapter VO into the view data for one character: ID, name, image, belong type,
 * character type and the new flag.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのキャラクター章情報（キャラクター1人分）
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryCharacterChapterInfo
    {
        /// <summary>
        /// キャラクターのID
        /// </summary>
        public int Id { get; private set; }
        /// <summary>
        /// キャラクター名
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// キャラクターの画像
        /// </summary>
        public string AssetPath { get; private set; }
        /// <summary>
        /// 所属
        /// </summary>
        public CharacterBelongType BelongType { get; private set; }
        /// <summary>
        /// キャラクターの種類（生徒・妖怪）
        /// </summary>
        public CharacterType CharacterType { get; private set; }
        /// <summary>
        /// 読める未読の話か手紙があるか
        /// </summary>
        public bool HasNew { get; private set; }

        public StoryCharacterChapterInfo(StoryCharacterChapterVO vo)
        {
            // A CharacterVO is built from the chapter ID to get the image path and character type.
            // Name and belong type come from the chapter VO.
            var character = new CharacterVO(vo.Id);
            Id = vo.Id;
            Name = vo.Name;
            AssetPath = PathUtil.GetCharacterPartPath(character);
            BelongType = vo.BelongType;
            CharacterType = character.CharacterType;
            HasNew = vo.HasNew;
        }
    }
}

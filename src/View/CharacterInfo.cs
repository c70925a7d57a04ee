using Product.DM;

namespace Product.View
{
    /// <summary>
    /// キャラクター情報.
    /// </summary>
    public class CharacterInfo
    {
        /// <summary>
        /// キャラクター情報.
        /// </summary>
        public CharacterInfo(int characterMId)
            : this(new CharacterVO(characterMId))
        {
        }

        /// <summary>
        /// キャラクター情報.
        /// </summary>
        public CharacterInfo(CharacterVO vo)
            : this(vo.Id, vo.Name, vo.CharacterType)
        {
        }


        /// <summary>
        /// キャラクター情報.
        /// </summary>
        public CharacterInfo(int id, string name, CharacterType characterType)
        {
            Id = id;
            Name = name;
            CharacterType = characterType;
        }

        /// <summary>
        /// キャラクターマスタID.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// キャラクター名.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// キャラクタータイプ.
        /// </summary>
        public CharacterType CharacterType { get; private set; }
    }
}

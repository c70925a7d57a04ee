/*
 * Wraps a StampVO as view stamp data. The id-based and DefaultStampVO constructors both chain into
 * the StampVO one, which hands every field to StampInfo.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// デフォルトスタンプ情報
    /// </summary>
    public class DefaultStampInfo : StampInfo
    {
        public DefaultStampInfo(int id, bool isFavorite)
            : this(new DefaultStampVO(id, isFavorite))
        {
        }

        public DefaultStampInfo(DefaultStampVO vo)
            : this((StampVO)vo)
        {
        }

        public DefaultStampInfo(StampVO vo)
            : base(vo.Id, vo.Name, vo.CharacterMIds, vo.StampType, vo.IsFavorite)
        {
        }
    }
}

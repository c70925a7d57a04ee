using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 生徒アルバム情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StudentAlbumInfo
    {
        /// <summary>
        /// 現在の親密度ポイントを取得
        /// </summary>
        public int IntimacyPoint { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vo">生徒アルバム価値オブジェクト</param>
        public StudentAlbumInfo(StudentAlbumVO vo)
        {
            // Only the intimacy point is carried over from the album VO.
            IntimacyPoint = vo.IntimacyPoint;
        }
    }
}

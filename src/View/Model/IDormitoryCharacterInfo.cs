using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 寮の部屋に住むキャラクター（生徒・妖怪）の情報
    /// </summary>
    /// <remarks>
    /// DormitoryStudentInfo and DormitoryYokaiInfo implement it; the room model and the room
    /// screen work on it without knowing which kind of resident it is. A vacant student room is
    /// a placeholder with IsVacancy true and no care info.
    /// </remarks>
    public interface IDormitoryCharacterInfo
    {
        /// <summary>キャラクターマスタID（空室は部屋ごとの仮ID）</summary>
        int Id { get; }

        /// <summary>キャラクター名</summary>
        string Name { get; }

        /// <summary>愛情度情報</summary>
        DormitoryCharacterCareInfo CareInfo { get; }

        /// <summary>部屋にいるか</summary>
        bool IsExist { get; }

        /// <summary>新着か</summary>
        bool IsNew { get; }

        /// <summary>空室か</summary>
        bool IsVacancy { get; }

        /// <summary>
        /// ポーズ情報の取得
        /// </summary>
        CharacterPoseInfo GetPoseInfo(ResourceCacheKey key);

        /// <summary>
        /// プロフィール情報の取得
        /// </summary>
        ICharacterProfileInfo GetProfileInfo();

        /// <summary>
        /// サーバーの応答で更新されたキャラクター情報を反映する
        /// </summary>
        void UpdateCharacterInfo(DormitoryCharacterVO characterVO);
    }
}

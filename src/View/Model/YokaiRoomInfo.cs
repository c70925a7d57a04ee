using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 妖怪部屋情報。
    /// </summary>
    public class YokaiRoomInfo
    {
        /// <summary>
        /// 妖怪部屋情報の初期化。
        /// </summary>
        /// <param name="vo">寮生住人キャラクター情報</param>
        public YokaiRoomInfo(DormitoryCharacterVO vo)
        {
            // The VO is kept because EnterVoicePath and IsNew read from it on each access, not
            // from a snapshot.
            this.vo = vo;
            this.CharacterId = vo.Id;
            this.AssetPath = PathUtil.GetCharacterPartPath(vo);
            this.Name = vo.Name;
            this.AbsenceText = vo.AbsenceText;
            this.IsExist = vo.IsExist;
        }

        /// <summary>
        /// キャラクターID。
        /// </summary>
        public int CharacterId { get; private set; }

        /// <summary>
        /// アセットパス。
        /// </summary>
        public string AssetPath { get; private set; }

        /// <summary>
        /// 登場時ボイスのパス。
        /// </summary>
        public string EnterVoicePath
        {
            get
            {
                // Gives no voice when the character is absent, even if an enter voice is defined.
                return this.IsExist && this.vo.EnterVoice != null
                    ? this.vo.EnterVoice.AssetPath
                    : null;
            }
        }

        /// <summary>
        /// キャラクター名。
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// その場を離れている場合の文言。
        /// </summary>
        public string AbsenceText { get; private set; }

        /// <summary>
        /// いるかどうか。
        /// </summary>
        public bool IsExist { get; private set; }

        /// <summary>
        /// 新着フラグ。
        /// </summary>
        public bool IsNew { get { return this.vo.IsNew; } }

        /// <summary>
        /// プロフィール情報の取得。
        /// </summary>
        /// <returns>プロフィール情報</returns>
        public ICharacterProfileInfo GetProfileInfo()
        {
            // Profiles are built from the character ID alone.
            return new YokaiProfileInfo(this.CharacterId);
        }

        /// <summary>
        /// 寮生住人キャラクターVO。
        /// </summary>
        private DormitoryCharacterVO vo;
    }
}

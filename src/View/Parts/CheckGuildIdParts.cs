using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// ギルドID表示パーツ
    /// </summary>
    public class CheckGuildIdParts : MonoBehaviour
    {
        /// <summary>
        /// IDテキスト
        /// </summary>
        [SerializeField]
        private Product.UI.Component.BasicText guildIdText;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="guildId">ギルドID</param>
        public void Initialize(long guildId)
        {
            // The "#,0" format adds group separators per the current culture. For example, 1234567
            // becomes "1,234,567".
            this.guildIdText.text = guildId.ToString("#,0");
        }
    }
}

using System;
using UnityEngine;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// メンテナンス情報.
    /// </summary>
    [Serializable]
    public class MaintenanceInfo
    {
        /// <summary>
        /// メンテ情報.
        /// </summary>
        [SerializeField]
        private MaintenanceMessageInfo message;

        /// <summary>
        /// 端末言語に対応したメッセージ.
        /// </summary>
        public string Message
        {
            get
            {
                // Throws if the JSON had no message object and message was left null.
                return message.LocalizedMessage;
            }
        }
    }

    /// <summary>
    /// メンテナンスメッセージ情報.
    /// </summary>
    [Serializable]
    public class MaintenanceMessageInfo
    {
        /// <summary>
        /// The ja.
        /// </summary>
        [SerializeField]
        private string ja = string.Empty;

        /// <summary>
        /// The en.
        /// </summary>
        [SerializeField]
        private string en = string.Empty;

        /// <summary>
        /// 端末言語に対応したメッセージ.
        /// </summary>
        public string LocalizedMessage
        {
            get
            {
                // Returns the Japanese text on Japanese devices, otherwise the English text, as
                // Localizer does.
                return Application.systemLanguage == SystemLanguage.Japanese ? ja : en;
            }
        }
    }
}

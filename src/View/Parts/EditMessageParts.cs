/*
 * Wraps a text input that limits both the number of characters and the number of newlines. Awake
 * hooks a per-character validator and an end-of-edit handler, and Initialize sets the limits, the
 * texts and the callback. Typing a newline past the limit is refused, and at end of edit any extra
 * lines are cut off before the callback receives the text.
 */
using Product.UI.Component;
using System;
using System.Text;
using UnityEngine;


namespace Product.View.Parts
{
    /// <summary>
    /// メッセージ編集パーツ
    /// </summary>
    public class EditMessageParts : MonoBehaviour
    {
        [SerializeField]
        private BasicInput input = null;
        [SerializeField]
        private BasicText placeholder = null;
        [SerializeField]
        private BasicText description = null;


        /// <summary>
        /// Compared against the count of newline characters, not the count of visible lines; stays
        /// 1 until Initialize sets it.
        /// </summary>
        private int maxLineCount = 1;
        private Action<string> onEndEdit;
        /// <summary>
        /// Reused buffer for trimming; it is emptied after every use.
        /// </summary>
        private readonly StringBuilder sb = new StringBuilder();

        private const char NewLine = '\n';


        /// <summary>
        /// 入力文字列
        /// </summary>
        public string InputText { get { return input.text; } }


        private void Awake()
        {
            // Registered once here, so the limits are read at call time and come from the latest
            // Initialize.
            input.Validation.Add(ValidateLimitLineCount);
            input.onEndEdit.AddListener(ValidateAndUpdateText);
        }


        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="text">初期文字列</param>
        /// <param name="placeholderKey">プレースホルダー</param>
        /// <param name="descriptionKey">説明文</param>
        /// <param name="maxLength">最大文字数</param>
        /// <param name="maxLineCount">最大行数</param>
        /// <param name="onEndEdit">編集終了イベント</param>
        public void Initialize(string text, string placeholderKey, string descriptionKey, int maxLength, int maxLineCount, Action<string> onEndEdit)
        {
            this.maxLineCount = maxLineCount;
            this.onEndEdit = onEndEdit;
            input.characterLimit = maxLength;
            input.text = text;

            placeholder.ClearText();
            placeholder.DicKey = placeholderKey;
            description.ClearText();
            description.DicKey = descriptionKey;
        }

        private char ValidateLimitLineCount(string text, int charIndex, char addedChar)
        {
            // LineCount counts '\n' characters. With maxLineCount 2 and the text "a\nb\nc" (two
            // newlines), a further newline is refused, while other characters still pass.
            if ((addedChar == NewLine) && (maxLineCount <= LineCount(text)))
            {
                return '\0'; // 無視
            }
            return addedChar;
        }

        private void ValidateAndUpdateText(string rawText)
        {
            // Reads input.text rather than the argument, so the check works on the field's current
            // content.
            var text = input.text;
            if (LineCount(text) <= maxLineCount)
            {
                onEndEdit.SafeInvoke(text);
                return;
            }

            var lineCount = 0;
            // Copies characters until it reaches the newline that takes the count past
            // maxLineCount; that newline and everything after it are dropped. With maxLineCount 1,
            // "a\nb\nc" becomes "a\nb".
            for (var i = 0; i < text.Length; ++i)
            {
                if (text[i] == NewLine)
                {
                    if (maxLineCount < ++lineCount)
                    {
                        break; // 制限を超えた行は捨てる
                    }
                }
                sb.Append(text[i]);
            }
            input.text = sb.ToString();
            // Resets the shared buffer so the next trim starts empty.
            sb.Length = 0;

            // 編集終了を投げる
            onEndEdit.SafeInvoke(input.text);
        }

        private static int LineCount(string text)
        {
            // Returns 0 for text with no newline.
            return text.Count(c => c == NewLine);
        }
    }
}

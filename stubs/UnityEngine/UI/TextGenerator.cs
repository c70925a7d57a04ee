// Stand-in for the Unity engine: TextGenerator and its settings. No font rasterizer: a character is
// half the font size wide (a full square for wide scripts such as kana, kanji and hangul), a line is
// the font size high, further lines lineSpacing times that.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public partial struct TextGenerationSettings
    {
        internal int fontSize;
        internal float lineSpacing;
        internal bool richText;
        internal Vector2 generationExtents;
    }

    public sealed partial class TextGenerator
    {
        public int characterCount { get; private set; }

        internal void Populate(string str, TextGenerationSettings settings)
        {
            characterCount = (str ?? "").Length;
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            float widest = 0;
            foreach (var line in TextMetrics.Lines(str, settings.richText))
            {
                widest = Math.Max(widest, TextMetrics.Width(line, settings.fontSize));
            }
            return widest;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            var wrapWidth = settings.generationExtents.x;
            int lines = 0;
            foreach (var line in TextMetrics.Lines(str, settings.richText))
            {
                var w = TextMetrics.Width(line, settings.fontSize);
                lines += wrapWidth > 0 && w > wrapWidth ? Mathf.CeilToInt(w / wrapWidth) : 1;
            }
            return lines == 0 ? 0 : settings.fontSize + (lines - 1) * settings.fontSize * settings.lineSpacing;
        }
    }

    internal static class TextMetrics
    {
        static readonly Regex Tags = new Regex(@"</?(b|i|color|size|material|quad)(=[^>]*)?>");

        internal static string Visible(string text, bool richText)
        {
            text = text ?? "";
            return richText ? Tags.Replace(text, "") : text;
        }

        /// <summary>The text's lines; none for an empty text.</summary>
        internal static IEnumerable<string> Lines(string text, bool richText)
        {
            var visible = Visible(text, richText);
            return visible.Length == 0 ? new string[0] : visible.Split('\n');
        }

        internal static bool IsWide(char c) { return c >= 0x1100 && !(c >= 0xFF61 && c <= 0xFF9F); }

        internal static float Width(char c, int size) { return char.IsControl(c) ? 0 : IsWide(c) ? size : size * 0.5f; }

        internal static float Width(string line, int size)
        {
            float w = 0;
            foreach (var c in line) { w += Width(c, size); }
            return w;
        }
    }
}

// Stand-in for the Unity engine: the engine types of namespace UnityEngine that the UI uses
// (CanvasGroup, Canvas, UIVertex, RectTransformUtility, text layout enums and fonts' glyph lookups).
// No renderer: screen points are canvas points (an overlay canvas at scale 1).
using System;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum VerticalWrapMode { Truncate, Overflow }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum HorizontalAlignment { Left, Center, Right }
    public enum VerticalAlignment { Top, Middle, Bottom }

    public sealed partial class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>A canvas: none is built by the prefab stand-in, so graphics find none and work in canvas units.</summary>
    public sealed partial class Canvas : Behaviour { }

    public partial struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;

        public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255) };
    }

    public static partial class RectTransformUtility
    {
        /// <summary>Screen point (the host's pointer) to a point in the rect's own space; always on the rect's plane.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Object cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }

        public static Vector2 WorldToScreenPoint(Object cam, Vector3 worldPoint) { return worldPoint; }

        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) { return rectTransform.rect; }
    }

    public partial struct CharacterInfo
    {
        public int advance { get; set; }
    }

    /// <summary>Glyphs: every printable character is in any font, half a square wide, or a full square for wide scripts.</summary>
    public partial class Font
    {
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo { advance = char.IsControl(ch) ? 0 : Mathf.CeilToInt(TextMetrics.Width(ch, size)) };
            return !char.IsControl(ch);
        }
    }
}

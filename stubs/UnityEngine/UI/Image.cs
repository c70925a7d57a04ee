// Stand-in for the Unity engine: UnityEngine.UI Image and RawImage (they keep their sprite or texture
// and settings; nothing is drawn), and UnityEngine.Sprites.DataUtility.
using System;

namespace UnityEngine.UI
{
    public partial class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }

        [SerializeField] Sprite m_Sprite;
        [NonSerialized] Sprite m_OverrideSprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] bool m_FillCenter = true;
        [SerializeField] float m_FillAmount = 1;
        static Material etc1DefaultUI;

        /// <summary>The shared material for sprites split into colour and alpha textures; no sprite here is split.</summary>
        public static Material defaultETC1GraphicMaterial
        {
            // The material has no shader here; Unity's default ETC1 material uses a built-in UI
            // shader.
            get { return etc1DefaultUI ?? (etc1DefaultUI = new Material((Shader)null) { name = "Default ETC1 UI Material" }); }
        }

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite == null ? sprite : m_OverrideSprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type { get { return m_Type; } set { m_Type = value; } }
        public bool fillCenter { get { return m_FillCenter; } set { m_FillCenter = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        public bool hasBorder
        {
            get
            {
                var b = overrideSprite != null ? overrideSprite.border : Vector4.zero;
                return b.x != 0 || b.y != 0 || b.z != 0 || b.w != 0;
            }
        }

        /// <summary>Sprite pixels per canvas unit: the sprite's pixels per unit over the canvas reference of 100.</summary>
        public float pixelsPerUnit { get { return overrideSprite != null ? overrideSprite.pixelsPerUnit / 100f : 1; } }

        public override void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null) { return; }
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / pixelsPerUnit, s.rect.height / pixelsPerUnit);
        }

        public virtual float preferredWidth { get { return PreferredSize(0); } }
        public virtual float preferredHeight { get { return PreferredSize(1); } }

        float PreferredSize(int axis)
        {
            var s = overrideSprite;
            if (s == null) { return 0; }
            if (m_Type == Type.Simple || m_Type == Type.Filled) { return s.rect.size[axis] / pixelsPerUnit; }
            return (axis == 0 ? s.border.x + s.border.z : s.border.y + s.border.w) / pixelsPerUnit;
        }

        internal override string Describe() { return "sprite=" + (overrideSprite != null ? overrideSprite.name : "none"); }
    }

    public partial class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0, 0, 1, 1);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }

        public override void SetNativeSize()
        {
            if (m_Texture == null) { return; }
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
        }

        internal override string Describe() { return "texture=" + (m_Texture != null ? m_Texture.name : "none"); }
    }
}

namespace UnityEngine.Sprites
{
    public static partial class DataUtility
    {
        /// <summary>The sprite's UV rectangle in its texture (xMin, yMin, xMax, yMax): the whole texture here.</summary>
        public static Vector4 GetOuterUV(Sprite sprite) { return new Vector4(0, 0, 1, 1); }

        /// <summary>The UV rectangle inside the sprite's borders.</summary>
        public static Vector4 GetInnerUV(Sprite sprite)
        {
            var r = sprite.rect;
            var b = sprite.border;
            return new Vector4(b.x / r.width, b.y / r.height, 1 - b.z / r.width, 1 - b.w / r.height);
        }
    }
}

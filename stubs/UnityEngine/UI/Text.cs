// Stand-in for the Unity engine: UnityEngine.UI.Text. It keeps its text and font settings; its sizes
// come from the stand-in's text metrics (see TextGenerator.cs).
using System;

namespace UnityEngine.UI
{
    public partial class Text : MaskableGraphic
    {
        static Font defaultFont;

        [SerializeField] string m_Text = "";
        [SerializeField] Font m_Font = defaultFont ?? (defaultFont = new Font { name = "Arial" });
        [SerializeField] int m_FontSize = 14;
        [SerializeField] FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] float m_LineSpacing = 1;
        [SerializeField] bool m_RichText = true;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [SerializeField] VerticalWrapMode m_VerticalOverflow = VerticalWrapMode.Truncate;
        [NonSerialized] TextGenerator generator;
        [NonSerialized] TextGenerator layoutGenerator;

        public virtual string text
        {
            get { return m_Text; }
            // Unlike Unity, this setter (and each property setter below) marks neither the
            // vertices nor the layout dirty, so nothing is rebuilt when a value changes.
            set { m_Text = value ?? ""; }
        }

        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
        public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
        public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
        public VerticalWrapMode verticalOverflow { get { return m_VerticalOverflow; } set { m_VerticalOverflow = value; } }

        /// <summary>Canvas units to pixels: 1, there being no scaled canvas.</summary>
        public float pixelsPerUnit { get { return 1; } }

        /// <summary>The generator of the text as last laid out, filled from the current text.</summary>
        public TextGenerator cachedTextGenerator
        {
            get
            {
                var g = generator ?? (generator = new TextGenerator());
                // The generator is repopulated from the current text and rect on every get,
                // whereas Unity returns the generator as last filled by a mesh rebuild.
                g.Populate(m_Text, GetGenerationSettings(rectTransform.rect.size));
                return g;
            }
        }

        public TextGenerator cachedTextGeneratorForLayout { get { return layoutGenerator ?? (layoutGenerator = new TextGenerator()); } }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // This fills far fewer settings than Unity does: font, style, alignment, colour,
            // wrapping and overflow are left at their defaults.
            return new TextGenerationSettings
            {
                fontSize = m_FontSize,
                lineSpacing = m_LineSpacing,
                richText = m_RichText,
                generationExtents = extents,
            };
        }

        public virtual float preferredWidth
        {
            get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
        }

        public virtual float preferredHeight
        {
            get { return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(GetPixelAdjustedRect().size.x, 0))) / pixelsPerUnit; }
        }

        /// <summary>One quad a character (six vertices in the triangle stream), laid out from the rect's top left.</summary>
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            var r = GetPixelAdjustedRect();
            float x = r.xMin, y = r.yMax;
            foreach (var c in TextMetrics.Visible(m_Text, m_RichText))
            {
                if (c == '\n')
                {
                    x = r.xMin;
                    y -= m_FontSize * m_LineSpacing;
                    continue;
                }
                var w = TextMetrics.Width(c, m_FontSize);
                toFill.AddQuad(new Vector2(x, y - m_FontSize), new Vector2(x + w, y), color, Vector2.zero, Vector2.one);
                x += w;
            }
        }

        internal override string Describe() { return "\"" + m_Text.Replace("\n", "\\n") + "\""; }
    }
}

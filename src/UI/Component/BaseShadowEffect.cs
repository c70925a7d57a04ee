/*
 * Shared base for effects that draw an offset, single-color copy of a text mesh. A subclass fills
 * the reused verts list from the VertexHelper. It runs ApplyShadowZeroAlloc over a range of that
 * list and then writes the list back as triangles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    /// <summary>
    /// 쉐도우효과 활용하는 구현을 위해 기본 기능만 정의
    /// </summary>
    public abstract class BaseShadowEffect : IVertexEffect
    {
        protected Color32 color;
        protected Vector2 offset;

        /// <summary>
        /// Reused across ApplyEffect calls; subclasses clear it before refilling it, so its
        /// contents last only for one call.
        /// </summary>
        protected List<UIVertex> verts;

        protected BaseShadowEffect(Color color, Vector2 offset)
        {
            this.color = color;
            this.offset = offset;
            this.verts = new List<UIVertex>();
        }

        public Color32 EffectColor
        {
            get { return this.color; }
            set { this.color = value; }
        }
        public Vector2 Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }

        public abstract void ApplyEffect(VertexHelper vh);

        /// <summary>
        /// 음영 적용을 GC 할당없이 수행; UIVertex는 구조체라
        /// </summary>
        protected static void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float offsetX, float offsetY)
        {
            // For each index, the untouched vertex is appended to the end and slot i becomes its
            // shadow. The shadow triangles therefore precede the originals in the stream and draw
            // beneath them, and the list grows by end - start.
            for (int i = start; i < end; ++i)
            {
                var vt = verts[i];
                verts.Add(vt);

                var v = vt.position;
                v.x += offsetX;
                v.y += offsetY;
                vt.position = v;
                var newColor = color;
                // Shadow alpha is scaled by the source vertex alpha, e.g. 200 * 128 / 255 = 100.
                // The product is computed as int, so it doesn't overflow before the byte cast.
                newColor.a = (byte)(newColor.a * verts[i].color.a / 255);
                vt.color = newColor;
                verts[i] = vt;
            }
        }
    }
}

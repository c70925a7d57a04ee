/*
 * Draws one copy of the text mesh in the effect color, shifted by offset, beneath the original by
 * shadowing the whole vertex stream once and writing it back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    public class ShadowEffect : BaseShadowEffect
    {
        public ShadowEffect(Color32 color, Vector2 offset)
            : base(color, offset)
        {

        }

        public override void ApplyEffect(VertexHelper vh)
        {
            this.verts.Clear();
            vh.GetUIVertexStream(this.verts);

            ApplyShadowZeroAlloc(this.verts, this.color, 0, this.verts.Count, this.offset.x, this.offset.y);

            vh.Clear();
            vh.AddUIVertexTriangleStream(this.verts);
        }
    }
}

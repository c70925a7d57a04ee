/*
 * Builds an outline from CopyCount shadow copies placed on an ellipse with radii offset.x and
 * offset.y around each glyph.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    public class StrokeEffect : BaseShadowEffect
    {
        private const int CopyCount = 12; // stroke 효과를 얼마나 찍을지?

        public StrokeEffect(Color32 color, Vector2 offset)
            : base(color, offset)
        {

        }
        public override void ApplyEffect(VertexHelper vh)
        {
            this.verts.Clear();
            vh.GetUIVertexStream(this.verts);

            var start = 0;
            var end = this.verts.Count;

            // Each round shadows the block of originals that the previous round appended and
            // appends them again, so the originals stay last behind twelve shadow blocks. i = 3
            // gives sin 1 and cos about 0, putting that copy at (offset.x, about 0).
            for (int i = 0; i < CopyCount; ++i)
            {
                var x = Mathf.Sin(Mathf.PI * 2 * i / CopyCount) * this.offset.x;
                var y = Mathf.Cos(Mathf.PI * 2 * i / CopyCount) * this.offset.y;
                ApplyShadowZeroAlloc(this.verts, this.color, start, this.verts.Count, x, y);
                start = end;
                end = this.verts.Count;
            }
            vh.Clear();
            vh.AddUIVertexTriangleStream(this.verts);
        }
    }
}

/*
 * Shows only the leading characters of a text mesh, TotalCharCount × totalProgress rounded down,
 * by copying their triangles and discarding the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    public class TypeWriterAnimation : ITextVertexAnimation
    {
        List<UIVertex> verts;
        List<UIVertex> output;
        const int VertCountPerOneChar = 6;

        public int TotalCharCount { get; set; }

        public TypeWriterAnimation()
        {
            this.verts = new List<UIVertex>();
            this.output = new List<UIVertex>();
        }
        public void ApplyAnimation(VertexHelper vh, float totalProgress, float perProgress)
        {
            this.verts.Clear();
            this.output.Clear();

            vh.GetUIVertexStream(this.verts);

            // stride is the vertex count of one copy of the text. The stream may hold several
            // copies, e.g. shadow then original, and the loop keeps the first printStride vertices
            // of each. With 10 characters at progress 0.35, printStride is 3 × 6 = 18 of every 60.
            var stride = VertCountPerOneChar * this.TotalCharCount;
            var printStride = (int)(this.TotalCharCount * totalProgress) * VertCountPerOneChar;

            for (int i = 0; i < this.verts.Count;)
            {
                // A trailing copy shorter than printStride is dropped entirely.
                if (this.verts.Count < i + printStride)
                {
                    break;
                }

                this.output.AddRange(this.verts.GetRange(i, printStride));
                i += stride;
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(this.output);
        }
    }
}

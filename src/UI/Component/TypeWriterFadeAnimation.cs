/*
 * Works like the typewriter reveal but also draws the next character in each copy of the text,
 * with its alpha rising from From to full as perProgress goes from 0 to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    public class TypeWriterFadeAnimation : ITextVertexAnimation
    {
        private float from;
        List<UIVertex> verts;
        List<UIVertex> output;
        const int VertCountPerOneChar = 6;

        public int TotalCharCount { get; set; }
        public float From
        {
            get => this.from;
            set => this.from = value;
        }

        public TypeWriterFadeAnimation(float from)
        {
            this.from = from;
            this.verts = new List<UIVertex>();
            this.output = new List<UIVertex>();
        }

        public void ApplyAnimation(VertexHelper vh, float totalProgress, float perProgress)
        {
            this.verts.Clear();
            this.output.Clear();

            vh.GetUIVertexStream(this.verts);

            var stride = VertCountPerOneChar * this.TotalCharCount;
            var printStride = (int)(this.TotalCharCount * totalProgress) * VertCountPerOneChar;
            // Adds one character after the fully shown ones, the one currently appearing.
            var fadeStride = printStride + VertCountPerOneChar;

            for (int i = 0; i < this.verts.Count;)
            {
                for (int j = i, max = i + fadeStride; j < max; j++)
                {
                    // Stops at the end of the stream, so a fading character that would lie past
                    // the last vertex is skipped.
                    if (this.verts.Count <= j)
                    {
                        break;
                    }
                    if (j < i + printStride)
                    {
                        this.output.Add(this.verts[j]);
                    }
                    else
                    {
                        var word = this.verts[j];
                        // Alpha is scaled by Lerp(from, 1, perProgress), e.g. from 0.2 at
                        // perProgress 0.5 gives 0.6, turning alpha 255 into 153.
                        word.color.a = (byte)(word.color.a * Mathf.Lerp(this.from, 1f, perProgress));
                        this.output.Add(word);
                    }
                }
                i += stride;
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(this.output);
        }
    }
}

/*
 * Jitters each character of a text mesh by its own random offset every time the mesh is rebuilt.
 * The progress values are ignored, so the text shakes for as long as NovelEffect keeps dirtying
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Product.UI.Component
{
    public class RandomShakeAnimation : ITextVertexAnimation
    {
        List<UIVertex> verts;
        private float area;
        const int VertCountPerOneChar = 6;

        public int TotalCharCount { get; set; }
        public float Area
        {
            get => this.area;
            set => this.area = value;
        }

        public RandomShakeAnimation(float area)
        {
            this.area = area;
            this.verts = new List<UIVertex>();
        }

        public void ApplyAnimation(VertexHelper vh, float totalProgress, float perProgress)
        {
            this.verts.Clear();
            vh.GetUIVertexStream(this.verts);

            // Steps six vertices at a time, the two triangles of one character quad, so all
            // corners of a glyph move together. The offset is a random point inside a sphere of
            // radius area, so z shifts too.
            for (int i = 0; i < this.verts.Count; i += VertCountPerOneChar)
            {
                var pos = Random.insideUnitSphere * area;
                for (int j = 0; j < VertCountPerOneChar; j++)
                {
                    var word = this.verts[i + j];
                    word.position += pos;
                    this.verts[i + j] = word;
                }
            }
            // The modified triangle list replaces the whole mesh.
            vh.Clear();
            vh.AddUIVertexTriangleStream(this.verts);
        }
    }
}

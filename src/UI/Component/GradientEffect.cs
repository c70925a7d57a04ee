/*
 * Colors each quad of a mesh with a vertical two-color blend, top to bottom or swapped when
 * Reversal is set. ApplyEffect edits the VertexHelper's vertices in place, so the vertex count and
 * order stay unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    public class GradientEffect : IVertexEffect
    {
        private Color32 top;
        private Color32 bottom;
        private float offset;
        private bool gradientReversal;

        public GradientEffect(Color32 top, Color32 bottom, float offset, bool reversal)
        {
            this.top = top;
            this.bottom = bottom;
            this.offset = offset;
            this.gradientReversal = reversal;
        }

        /// <summary>
        /// Color maps to the top end and EffectColor to the bottom end, the two values BasicText
        /// pushes in.
        /// </summary>
        public Color32 Color
        {
            get { return this.top; }
            set { this.top = value; }
        }
        public Color32 EffectColor
        {
            get { return this.bottom; }
            set { this.bottom = value; }
        }
        // 위상차
        public float Offset
        {
            get => this.offset;
            set => this.offset = value;
        }
        // 역전
        public bool Reversal
        {
            get => this.gradientReversal;
            set => this.gradientReversal = value;
        }

        public void ApplyEffect(VertexHelper vh)
        {
            if (this.gradientReversal)
            {
                // Reversal only swaps which end each color goes to.
                ApplyGradient(vh, this.bottom, this.top, this.offset);
                return;
            }
            ApplyGradient(vh, this.top, this.bottom, this.offset);
        }

        private static void ApplyGradient(VertexHelper vh, Color32 from, Color32 to, float offset)
        {
            var vertex = new UIVertex();
            var t = 0.0f;
            int cnt = 0;

            // Walks the vertices backwards with a counter that cycles 0 to 3. The first two
            // visited get t = 1 and the next two get t = 0, so in each four-vertex quad the last
            // two vertices take `to` and the first two take `from`.
            for (int i = vh.currentVertCount - 1; 0 <= i; i--)
            {
                vh.PopulateUIVertex(ref vertex, i);

                if (cnt == 0 || cnt == 1)
                {
                    t = 1f;
                }
                else
                {
                    t = 0;
                }
                if (++cnt >= 4)
                {
                    cnt = 0;
                }

                // offset shifts t before the lerp, e.g. offset 0.3 turns the from side into 0.3,
                // or 30% toward `to`. Color32.Lerp clamps t, so the to side at 1.3 stays exactly
                // `to`.
                vertex.color = Color32.Lerp(from, to, t + offset);
                vh.SetUIVertex(vertex, i);
            }
        }
    }
}

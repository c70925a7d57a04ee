/*
 * An Image that builds its own mesh in Tiled mode. The sprite's inner area is tiled across the
 * rect, with each row's columns laid from the right edge leftward, and the border strips are tiled
 * along the edges with a single quad at each corner. Awake forces Tiled mode before the base
 * initialises, and any other type uses Image's own mesh. Tile size is the sprite size minus its
 * borders, in units, and borders shrink when they are larger than the rect.
 */
namespace Product.UI.Component
{
    using UnityEngine;
    using UnityEngine.Sprites;
    using UnityEngine.UI;

    public class RefrectTileImage : Image
    {
        protected override void Awake()
        {
            this.type = Type.Tiled;
            base.Awake();
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            if (this.type == Type.Tiled)
            {
                this.GenerateTiledSprite(toFill);
            }
            else
            {
                base.OnPopulateMesh(toFill);
            }
        }

        private void GenerateTiledSprite(VertexHelper toFill)
        {
            Vector4 uv;
            Vector4 uvInner;
            Vector4 border;
            Vector2 expectSize;

            if (this.overrideSprite != null)
            {
                uv = DataUtility.GetOuterUV(this.overrideSprite);
                uvInner = DataUtility.GetInnerUV(this.overrideSprite);
                border = this.overrideSprite.border;
                expectSize = this.overrideSprite.rect.size;
            }
            else
            {
                // With no sprite, all UVs and borders are zero and a 100 by 100 pixel size is
                // assumed.
                uv = Vector4.zero;
                uvInner = Vector4.zero;
                border = Vector4.zero;
                expectSize = Vector2.one * 100;
            }

            var rect = this.GetPixelAdjustedRect();

            // Tile size in local units. A 64-pixel-wide sprite with 8-pixel left and right borders
            // at 1 pixel per unit gives 48.
            var tileWidth = (expectSize.x - border.x - border.z) / this.pixelsPerUnit;
            var tileHeight = (expectSize.y - border.y - border.w) / this.pixelsPerUnit;

            border = this.GetAdjustedBorders(border / this.pixelsPerUnit, rect);

            var uvMin = new Vector2(uvInner.x, uvInner.y);
            var uvMax = new Vector2(uvInner.z, uvInner.w);

            var vert = UIVertex.simpleVert;
            vert.color = this.color;

            var xMin = border.x;
            var xMax = rect.width - border.z;
            var yMin = border.y;
            var yMax = rect.height - border.w;

            toFill.Clear();
            var uvMaxTemp = uvMax;

            // A sprite made only of border gives a zero tile size, and the loops would then never
            // advance. In that case one tile spans the whole inner area.
            if (tileWidth == 0)
            {
                tileWidth = xMax - xMin;
            }

            if (tileHeight == 0)
            {
                tileHeight = yMax - yMin;
            }

            if (this.fillCenter)
            {
                // Rows run bottom to top. A row that overhangs yMax is cut, and its top V is
                // scaled to the visible fraction: half a tile visible gives uvMin.y plus half the
                // V range.
                for (var y1 = yMin; y1 < yMax; y1 += tileHeight)
                {
                    var y2 = y1 + tileHeight;

                    if (y2 > yMax)
                    {
                        uvMaxTemp.y = uvMin.y + ((uvMax.y - uvMin.y) * (yMax - y1) / (y2 - y1));
                        y2 = yMax;
                    }

                    // Restores the U changed by the previous row's clipped tile, so the full tiles
                    // in this row use the whole U range.
                    uvMaxTemp.x = uvMax.x;

                    // Columns run right to left from xMax, so whole tiles sit against the right
                    // edge and the cut tile falls at the left. That cut tile keeps the right part
                    // of the texture, with U from uvMaxTemp.x to uvMax.x.
                    for (var x1 = xMax; x1 >= xMin; x1 -= tileWidth)
                    {
                        var x2 = x1 - tileWidth;

                        if (x2 < xMin)
                        {
                            uvMaxTemp.x = uvMax.x - ((uvMax.x - uvMin.x) * (x1 - xMin) / (x1 - x2));
                            x2 = xMin;
                            AddQuad(toFill, new Vector2(x2, y1) + rect.position, new Vector2(x1, y2) + rect.position, this.color, new Vector2(uvMaxTemp.x, uvMin.y), new Vector2(uvMax.x, uvMaxTemp.y));
                        }
                        else
                        {
                            AddQuad(toFill, new Vector2(x2, y1) + rect.position, new Vector2(x1, y2) + rect.position, this.color, uvMin, uvMaxTemp);
                        }
                    }
                }
            }
            
            // The left and right strips are tiled per row, using the same vertical clipping as the
            // centre. The bottom and top strips are tiled per column, and each corner is one quad
            // reaching from the rect edge to the inner edge.
            if (this.hasBorder)
            {
                uvMaxTemp = uvMax;

                for (var y1 = yMin; y1 < yMax; y1 += tileHeight)
                {
                    var y2 = y1 + tileHeight;

                    if (y2 > yMax)
                    {
                        uvMaxTemp.y = uvMin.y + ((uvMax.y - uvMin.y) * (yMax - y1) / (y2 - y1));
                        y2 = yMax;
                    }
                    
                    AddQuad(toFill, new Vector2(0, y1) + rect.position, new Vector2(xMin, y2) + rect.position, this.color, new Vector2(uv.x, uvMin.y), new Vector2(uvMin.x, uvMaxTemp.y));
                    AddQuad(toFill, new Vector2(xMax, y1) + rect.position, new Vector2(rect.width, y2) + rect.position, this.color, new Vector2(uvMax.x, uvMin.y), new Vector2(uv.z, uvMaxTemp.y));
                }

                uvMaxTemp = uvMax;

                for (var x1 = xMin; x1 < xMax; x1 += tileWidth)
                {
                    var x2 = x1 + tileWidth;
                    if (x2 > xMax)
                    {
                        uvMaxTemp.x = uvMin.x + ((uvMax.x - uvMin.x) * (xMax - x1) / (x2 - x1));
                        x2 = xMax;
                    }

                    AddQuad(toFill, new Vector2(x1, 0) + rect.position, new Vector2(x2, yMin) + rect.position, this.color, new Vector2(uvMin.x, uv.y), new Vector2(uvMaxTemp.x, uvMin.y));
                    AddQuad(toFill, new Vector2(x1, yMax) + rect.position, new Vector2(x2, rect.height) + rect.position, this.color, new Vector2(uvMin.x, uvMax.y), new Vector2(uvMaxTemp.x, uv.w));
                }
                
                AddQuad(toFill, new Vector2(0, 0) + rect.position, new Vector2(xMin, yMin) + rect.position, this.color, new Vector2(uv.x, uv.y), new Vector2(uvMin.x, uvMin.y));
                AddQuad(toFill, new Vector2(xMax, 0) + rect.position, new Vector2(rect.width, yMin) + rect.position, this.color, new Vector2(uvMax.x, uv.y), new Vector2(uv.z, uvMin.y));
                AddQuad(toFill, new Vector2(0, yMax) + rect.position, new Vector2(xMin, rect.height) + rect.position, this.color, new Vector2(uv.x, uvMax.y), new Vector2(uvMin.x, uv.w));
                AddQuad(toFill, new Vector2(xMax, yMax) + rect.position, new Vector2(rect.width, rect.height) + rect.position, this.color, new Vector2(uvMax.x, uvMax.y), new Vector2(uv.z, uv.w));
            }
        }
        
        /// <summary>
        /// Works on each axis in turn: i = 0 for x with the left and right borders, i = 1 for y
        /// with the bottom and top ones. If the two borders together exceed the rect, both are
        /// scaled by the same ratio; borders of 30 and 50 in a 40-wide rect become 15 and 25. A
        /// zero total is skipped, which avoids dividing by zero.
        /// </summary>
        private Vector4 GetAdjustedBorders(Vector4 border, Rect rect)
        {
            for (var i = 0; i <= 1; i++)
            {
                var combinedBorders = border[i] + border[i + 2];

                if (rect.size[i] < combinedBorders && combinedBorders != 0)
                {
                    var borderScaleRatio = rect.size[i] / combinedBorders;
                    border[i] *= borderScaleRatio;
                    border[i + 2] *= borderScaleRatio;
                }
            }

            return border;
        }

        /// <summary>
        /// Adds the four corners clockwise from bottom-left, each with the matching UV corner, and
        /// two triangles sharing the diagonal from the first to the third vertex. Indices are
        /// offset by the current vertex count, so each quad is appended after the previous ones.
        /// </summary>
        private static void AddQuad(VertexHelper vertexHelper, Vector2 posMin, Vector2 posMax, Color32 color, Vector2 uvMin, Vector2 uvMax)
        {
            var startIndex = vertexHelper.currentVertCount;

            vertexHelper.AddVert(new Vector3(posMin.x, posMin.y, 0), color, new Vector2(uvMin.x, uvMin.y));
            vertexHelper.AddVert(new Vector3(posMin.x, posMax.y, 0), color, new Vector2(uvMin.x, uvMax.y));
            vertexHelper.AddVert(new Vector3(posMax.x, posMax.y, 0), color, new Vector2(uvMax.x, uvMax.y));
            vertexHelper.AddVert(new Vector3(posMax.x, posMin.y, 0), color, new Vector2(uvMax.x, uvMin.y));

            vertexHelper.AddTriangle(startIndex, startIndex + 1, startIndex + 2);
            vertexHelper.AddTriangle(startIndex + 2, startIndex + 3, startIndex);
        }
    }
}

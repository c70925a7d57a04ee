// Stand-in for the Unity engine: UnityEngine.UI Graphic, MaskableGraphic, VertexHelper and BaseMeshEffect.
// No renderer: a graphic keeps its state (color, material, raycast flag); its mesh is built only when asked.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Abstract in the engine; concrete here so that a prefab's Graphic field can be given one.</summary>
    public partial class Graphic : UIBehaviour
    {
        static Material defaultGraphicMaterial;

        [SerializeField] Color m_Color = Color.white;
        [SerializeField] Material m_Material;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial ?? (defaultGraphicMaterial = new Material((Shader)null) { name = "Default UI Material" }); }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }

        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }

        /// <summary>Asks for the mesh, material and layout to be rebuilt: nothing to rebuild without a renderer.</summary>
        public virtual void SetAllDirty() { }

        public virtual void SetNativeSize() { }

        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

        /// <summary>The graphic's mesh: a quad over its rect, in its color.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = GetPixelAdjustedRect();
            vh.Clear();
            vh.AddQuad(new Vector2(r.xMin, r.yMin), new Vector2(r.xMax, r.yMax), color, Vector2.zero, Vector2.one);
        }
    }

    public partial class MaskableGraphic : Graphic { }

    /// <summary>A mesh under construction: vertices and triangle indices.</summary>
    public partial class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return verts.Count; } }

        public void Clear()
        {
            verts.Clear();
            indices.Clear();
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 }); }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }

        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }

        /// <summary>The mesh as a triangle list: three vertices a triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in indices) { stream.Add(verts[i]); }
        }

        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            foreach (var v in stream)
            {
                indices.Add(verts.Count);
                verts.Add(v);
            }
        }

        internal void AddQuad(Vector2 min, Vector2 max, Color32 color, Vector2 uvMin, Vector2 uvMax)
        {
            var start = verts.Count;
            AddVert(new Vector3(min.x, min.y), color, new Vector2(uvMin.x, uvMin.y));
            AddVert(new Vector3(min.x, max.y), color, new Vector2(uvMin.x, uvMax.y));
            AddVert(new Vector3(max.x, max.y), color, new Vector2(uvMax.x, uvMax.y));
            AddVert(new Vector3(max.x, min.y), color, new Vector2(uvMax.x, uvMin.y));
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }
    }

    public abstract partial class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}

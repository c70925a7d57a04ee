// Stand-in for the Unity engine: Transform and RectTransform (no renderer: positions are kept, not drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentRef; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform root { get { var t = this; while (t.parentRef != null) { t = t.parentRef; } return t; } }

        public Vector3 position
        {
            // Parent rotation is ignored here, unlike Unity: a parent at (10,0,0) with scale 2
            // puts local (1,0,0) at (12,0,0) however the parent is turned.
            get { return parentRef == null ? localPosition : parentRef.position + Vector3.Scale(parentRef.lossyScale, localPosition); }
            set { localPosition = parentRef == null ? value : Vector3.Scale(Inverse(parentRef.lossyScale), value - parentRef.position); }
        }

        /// <summary>
        /// World rotation is just the local rotation in this stub; Unity combines the rotations of
        /// all parents.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); } }
        /// <summary>
        /// Fixed world axes whatever the rotation, unlike Unity, which turns them by the
        /// transform's rotation.
        /// </summary>
        public Vector3 forward { get { return Vector3.forward; } }
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 right { get { return Vector3.right; } }

        static Vector3 Inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (parentRef == p) { return; }
            var wasActive = gameObject.activeInHierarchy;
            var world = position;
            if (parentRef != null) { parentRef.children.Remove(this); }
            else { World.RemoveRoot(gameObject); }
            parentRef = p;
            if (p != null) { p.children.Add(this); }
            else { World.AddRoot(gameObject); }
            if (worldPositionStays) { position = world; }
            var nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) { World.OnActiveChanged(gameObject, nowActive); }
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            var parts = n.Split('/');
            var t = this;
            foreach (var part in parts)
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) { return null; }
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        public int GetSiblingIndex() { return parentRef == null ? 0 : parentRef.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (parentRef == null) { return; }
            parentRef.children.Remove(this);
            parentRef.children.Insert(Math.Max(0, Math.Min(index, parentRef.children.Count)), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parentRef) { if (t == p) { return true; } }
            return false;
        }

        public void DetachChildren() { foreach (var c in children.ToArray()) { c.SetParent(null); } }

        public void Translate(Vector3 v) { localPosition += v; }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        /// <summary>
        /// Does nothing in this stub; Unity turns the transform toward the target.
        /// </summary>
        public void LookAt(Transform target) { }
        public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return Vector3.Scale(Inverse(lossyScale), p - position); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public sealed partial class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        // No editor sizes: a rect is as large as the screen until code sizes it.
        public Vector2 sizeDelta { get; set; } = new Vector2(Screen.width, Screen.height);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }

        public Rect rect
        {
            get
            {
                var size = sizeDelta;
                var p = parent as RectTransform;
                if (p != null) { size += Vector2.Scale(p.rect.size, anchorMax - anchorMin); }
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var s = sizeDelta;
            var p = parent as RectTransform;
            var parentSize = p != null ? Vector2.Scale(p.rect.size, anchorMax - anchorMin) : Vector2.zero;
            if (axis == Axis.Horizontal) { s.x = size - parentSize.x; } else { s.y = size - parentSize.y; }
            sizeDelta = s;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // The inset and the edge only choose the axis here; Unity also moves the anchors to
            // that edge and places the rect the inset away from it.
            SetSizeWithCurrentAnchors(edge == Edge.Left || edge == Edge.Right ? Axis.Horizontal : Axis.Vertical, size);
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            var p = position;
            // Corners ignore rotation and scale in this stub, unlike Unity, which applies the full
            // world transform.
            corners[0] = p + new Vector3(r.xMin, r.yMin);
            corners[1] = p + new Vector3(r.xMin, r.yMax);
            corners[2] = p + new Vector3(r.xMax, r.yMax);
            corners[3] = p + new Vector3(r.xMax, r.yMin);
        }

        public void GetLocalCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin);
            corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax);
            corners[3] = new Vector3(r.xMax, r.yMin);
        }
    }
}

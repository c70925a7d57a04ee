// Stand-in for the Unity engine: UnityEngine.UI auto layout (horizontal and vertical layout groups,
// ContentSizeFitter, LayoutRebuilder) and ToggleGroup. Layout follows the engine's rules for these
// components: a group places its active children in a row or column, a fitter sizes its rect to the
// preferred size. It runs when LayoutRebuilder is asked, and in a frame's LateUpdate when an input of
// the layout (a size, a child, a setting) changed since it last ran.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract partial class LayoutGroup : UIBehaviour
    {
        [SerializeField] RectOffset m_Padding = new RectOffset();
        [SerializeField] TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        [NonSerialized] int lastInputs;

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }

        internal RectTransform Rect { get { return (RectTransform)transform; } }

        internal List<RectTransform> Children()
        {
            // Only inactive children are left out; Unity's layout groups also skip a child whose
            // ILayoutIgnorer, such as a LayoutElement with ignoreLayout set, asks to be ignored.
            return transform.children.Where(c => c.gameObject.activeInHierarchy).OfType<RectTransform>().ToList();
        }

        /// <summary>Min, preferred and flexible size along an axis (0 horizontal, 1 vertical).</summary>
        internal abstract Vector3 Sizes(int axis);
        internal abstract void Arrange();

        protected virtual void LateUpdate() { LayoutRebuilder.RebuildIfChanged(this, ref lastInputs); }
    }

    public abstract partial class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] float m_Spacing;
        [SerializeField] bool m_ChildForceExpandWidth = true;
        [SerializeField] bool m_ChildForceExpandHeight = true;
        [SerializeField] bool m_ChildControlWidth = true;
        [SerializeField] bool m_ChildControlHeight = true;

        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { m_ChildForceExpandWidth = value; } }
        public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { m_ChildForceExpandHeight = value; } }
        public bool childControlWidth { get { return m_ChildControlWidth; } set { m_ChildControlWidth = value; } }
        public bool childControlHeight { get { return m_ChildControlHeight; } set { m_ChildControlHeight = value; } }

        internal abstract bool IsVertical { get; }

        bool Control(int axis) { return axis == 0 ? m_ChildControlWidth : m_ChildControlHeight; }
        bool Expand(int axis) { return axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight; }
        float Padding(int axis) { return axis == 0 ? padding.horizontal : padding.vertical; }

        Vector3 ChildSizes(RectTransform child, int axis)
        {
            var s = Control(axis) ? LayoutRebuilder.Sizes(child, axis) : new Vector3(child.sizeDelta[axis], child.sizeDelta[axis], 0);
            if (Expand(axis)) { s.z = Math.Max(s.z, 1); }
            return s;
        }

        internal override Vector3 Sizes(int axis)
        {
            float min = Padding(axis), preferred = Padding(axis), flexible = 0;
            var along = IsVertical == (axis == 1);
            var children = Children();
            foreach (var child in children)
            {
                var s = ChildSizes(child, axis);
                if (along)
                {
                    min += s.x + m_Spacing;
                    preferred += s.y + m_Spacing;
                    flexible += s.z;
                }
                else
                {
                    min = Math.Max(min, s.x + Padding(axis));
                    preferred = Math.Max(preferred, s.y + Padding(axis));
                    flexible = Math.Max(flexible, s.z);
                }
            }
            if (along && children.Count > 0)
            {
                min -= m_Spacing;
                preferred -= m_Spacing;
            }
            return new Vector3(min, Math.Max(min, preferred), flexible);
        }

        internal override void Arrange()
        {
            var children = Children();
            foreach (var child in children)
            {
                child.anchorMin = new Vector2(0, 1);
                child.anchorMax = new Vector2(0, 1);
            }
            for (int axis = 0; axis < 2; axis++) { ArrangeAxis(children, axis); }
        }

        void ArrangeAxis(List<RectTransform> children, int axis)
        {
            var size = Rect.rect.size[axis];
            var alignment = axis == 0 ? (int)childAlignment % 3 * 0.5f : (int)childAlignment / 3 * 0.5f;
            var start = axis == 0 ? padding.left : padding.top;
            if (IsVertical != (axis == 1))
            {
                var inner = size - Padding(axis);
                foreach (var child in children)
                {
                    var s = ChildSizes(child, axis);
                    var required = Mathf.Clamp(inner, s.x, s.z > 0 ? size : s.y);
                    var offset = start + (size - required - Padding(axis)) * alignment;
                    if (Control(axis)) { Place(child, axis, offset, required); }
                    else { Place(child, axis, offset + (required - child.sizeDelta[axis]) * alignment, child.sizeDelta[axis]); }
                }
                return;
            }
            var total = Sizes(axis);
            float pos = start;
            if (total.z == 0 && total.y < size) { pos = start + (size - total.y) * alignment; }
            var lerp = total.x != total.y ? Mathf.Clamp01((size - total.x) / (total.y - total.x)) : 0;
            var perFlexible = size > total.y && total.z > 0 ? (size - total.y) / total.z : 0;
            foreach (var child in children)
            {
                var s = ChildSizes(child, axis);
                var childSize = Mathf.Lerp(s.x, s.y, lerp) + s.z * perFlexible;
                if (Control(axis)) { Place(child, axis, pos, childSize); }
                else { Place(child, axis, pos + (childSize - child.sizeDelta[axis]) * alignment, child.sizeDelta[axis]); }
                pos += childSize + m_Spacing;
            }
        }

        /// <summary>Sets a child's size and its position from the parent's left or top edge.</summary>
        void Place(RectTransform child, int axis, float pos, float size)
        {
            var sizeDelta = child.sizeDelta;
            sizeDelta[axis] = size;
            child.sizeDelta = sizeDelta;
            var r = Rect.rect;
            var p = child.anchoredPosition;
            p[axis] = axis == 0 ? r.xMin + pos + size * child.pivot.x : r.yMax - pos - size * (1 - child.pivot.y);
            child.anchoredPosition = p;
        }
    }

    public partial class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override bool IsVertical { get { return false; } }
    }

    public partial class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override bool IsVertical { get { return true; } }
    }

    public partial class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }

        [SerializeField] FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] FitMode m_VerticalFit = FitMode.Unconstrained;
        [NonSerialized] int lastInputs;

        public FitMode horizontalFit { get { return m_HorizontalFit; } set { m_HorizontalFit = value; } }
        public FitMode verticalFit { get { return m_VerticalFit; } set { m_VerticalFit = value; } }

        internal void Fit()
        {
            var rt = (RectTransform)transform;
            for (int axis = 0; axis < 2; axis++)
            {
                var mode = axis == 0 ? m_HorizontalFit : m_VerticalFit;
                if (mode == FitMode.Unconstrained) { continue; }
                var s = LayoutRebuilder.Sizes(rt, axis);
                rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, mode == FitMode.MinSize ? s.x : s.y);
            }
        }

        protected virtual void LateUpdate() { LayoutRebuilder.RebuildIfChanged(this, ref lastInputs); }
    }

    public partial class LayoutRebuilder
    {
        /// <summary>Lays out the rect and everything under it now: each fitter sizes its rect, then each group places its children.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) { return; }
            // Both axes are laid out together at each rect: its fitters first, then its groups,
            // then each active child in turn. Unity's rebuilder instead computes sizes from the
            // leaves up and sets all widths before any heights.
            foreach (var fitter in layoutRoot.gameObject.GetComponents<ContentSizeFitter>()) { fitter.Fit(); }
            foreach (var group in layoutRoot.gameObject.GetComponents<LayoutGroup>()) { group.Arrange(); }
            foreach (var child in layoutRoot.children.ToArray())
            {
                if (child is RectTransform rt && child.gameObject.activeInHierarchy) { ForceRebuildLayoutImmediate(rt); }
            }
        }

        /// <summary>Min, preferred and flexible size of a rect's content: the largest its layout elements (groups, texts, images) ask.</summary>
        internal static Vector3 Sizes(RectTransform rt, int axis)
        {
            var result = Vector3.zero;
            // Every enabled group, text and image counts alike, and each of the three values is
            // the largest among them. Unity reads every ILayoutElement, LayoutElement included,
            // where a higher layoutPriority overrides a lower one and a negative value is ignored.
            foreach (var c in rt.gameObject.GetComponents<Behaviour>())
            {
                if (!c.isActiveAndEnabled) { continue; }
                Vector3 s;
                if (c is LayoutGroup g) { s = g.Sizes(axis); }
                else if (c is Text t) { s = new Vector3(0, axis == 0 ? t.preferredWidth : t.preferredHeight, 0); }
                else if (c is Image i) { s = new Vector3(0, axis == 0 ? i.preferredWidth : i.preferredHeight, 0); }
                else { continue; }
                result = new Vector3(Math.Max(result.x, s.x), Math.Max(result.y, s.y), Math.Max(result.z, s.z));
            }
            return result;
        }

        internal static void RebuildIfChanged(UIBehaviour layout, ref int lastInputs)
        {
            var inputs = Inputs((RectTransform)layout.transform);
            if (inputs == lastInputs) { return; }
            ForceRebuildLayoutImmediate((RectTransform)layout.transform);
            lastInputs = Inputs((RectTransform)layout.transform);
        }

        /// <summary>A digest of what the layout of a rect depends on: its size, its layout settings, its children and their sizes.</summary>
        static int Inputs(RectTransform rt)
        {
            var hash = new HashCode();
            hash.Add(rt.rect.size);
            bool controlWidth = false, controlHeight = false;
            foreach (var g in rt.gameObject.GetComponents<HorizontalOrVerticalLayoutGroup>())
            {
                controlWidth |= g.childControlWidth;
                controlHeight |= g.childControlHeight;
                hash.Add(g.spacing);
                hash.Add(g.childAlignment);
                hash.Add(g.padding.left + 31 * (g.padding.right + 31 * (g.padding.top + 31 * g.padding.bottom)));
                hash.Add(g.childControlWidth.GetHashCode() + 2 * g.childControlHeight.GetHashCode() + 4 * g.childForceExpandWidth.GetHashCode() + 8 * g.childForceExpandHeight.GetHashCode());
            }
            foreach (var f in rt.gameObject.GetComponents<ContentSizeFitter>())
            {
                hash.Add(f.horizontalFit);
                hash.Add(f.verticalFit);
                hash.Add(Sizes(rt, 0));
                hash.Add(Sizes(rt, 1));
            }
            foreach (var child in rt.children)
            {
                if (!child.gameObject.activeInHierarchy || !(child is RectTransform c)) { continue; }
                hash.Add(c.GetInstanceID());
                hash.Add(c.sizeDelta);
                if (controlWidth) { hash.Add(Sizes(c, 0)); }
                if (controlHeight) { hash.Add(Sizes(c, 1)); }
            }
            return hash.ToHashCode();
        }
    }

    public partial class ToggleGroup : UIBehaviour { }
}

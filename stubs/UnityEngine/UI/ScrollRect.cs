// Stand-in for the Unity engine: UnityEngine.UI.ScrollRect. A drag moves the content (held inside the
// viewport unless the movement is unrestricted); after the drag it glides with its velocity, and each
// frame the content moved, onValueChanged reports the normalized position. A scroll rect always has a
// viewport and content: the prefab stand-in does not build the engine's own children, so a missing one
// is made on first use, as the editor's Scroll View would have them.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] float m_Elasticity = 0.1f;
        [SerializeField] bool m_Inertia = true;
        [SerializeField] float m_DecelerationRate = 0.135f;
        /// <summary>
        /// The scrollbars are only held: the content never sets their value or size, and moving
        /// them never scrolls the content. Unity's ScrollRect keeps both in step and can hide them
        /// when the content fits.
        /// </summary>
        [SerializeField] Scrollbar m_HorizontalScrollbar;
        [SerializeField] Scrollbar m_VerticalScrollbar;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        [NonSerialized] Vector2 m_Velocity;
        [NonSerialized] bool m_Dragging;
        [NonSerialized] Vector2 m_ContentStartPosition;
        [NonSerialized] Bounds m_ViewBounds, m_ContentBounds, m_PrevViewBounds, m_PrevContentBounds;
        [NonSerialized] Vector2 m_PrevPosition;

        public RectTransform content { get { EnsureChildren(); return m_Content; } }
        public RectTransform viewport { get { EnsureChildren(); return m_Viewport; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public Scrollbar horizontalScrollbar { get { return m_HorizontalScrollbar; } }
        public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } }
        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        RectTransform viewRect { get { return viewport ?? (RectTransform)transform; } }

        void EnsureChildren()
        {
            if (ReferenceEquals(gameObjectRef, null) || (!ReferenceEquals(m_Content, null) && !ReferenceEquals(m_Viewport, null))) { return; }
            if (ReferenceEquals(m_Viewport, null))
            {
                m_Viewport = NewChild("Viewport", transform);
                m_Viewport.anchorMin = Vector2.zero;
                m_Viewport.anchorMax = Vector2.one;
                m_Viewport.sizeDelta = Vector2.zero;
                m_Viewport.pivot = new Vector2(0, 1);
            }
            if (ReferenceEquals(m_Content, null))
            {
                m_Content = NewChild("Content", m_Viewport);
                m_Content.anchorMin = new Vector2(0, 1);
                m_Content.anchorMax = Vector2.one;
                m_Content.pivot = new Vector2(0, 1);
                m_Content.sizeDelta = Vector2.zero;
            }
        }

        RectTransform NewChild(string childName, Transform parent)
        {
            var go = new GameObject(childName, gameObject.isAsset);
            go.transform.SetParent(parent, false);
            return (RectTransform)go.transform;
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)); }
            set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); }
        }

        public float verticalNormalizedPosition { get { return GetNormalizedPosition(1); } set { SetNormalizedPosition(value, 1); } }

        float GetNormalizedPosition(int axis)
        {
            UpdateBounds();
            var hidden = m_ContentBounds.size[axis] - m_ViewBounds.size[axis];
            if (hidden <= 0) { return m_ViewBounds.min[axis] > m_ContentBounds.min[axis] ? 1 : 0; }
            return (m_ViewBounds.min[axis] - m_ContentBounds.min[axis]) / hidden;
        }

        void SetNormalizedPosition(float value, int axis)
        {
            if (content == null) { return; }
            UpdateBounds();
            var hidden = m_ContentBounds.size[axis] - m_ViewBounds.size[axis];
            var contentMin = m_ViewBounds.min[axis] - value * hidden;
            var local = content.localPosition;
            var newLocal = local[axis] + contentMin - m_ContentBounds.min[axis];
            if (Mathf.Abs(local[axis] - newLocal) > 0.01f)
            {
                local[axis] = newLocal;
                content.localPosition = local;
                m_Velocity[axis] = 0;
                UpdateBounds();
            }
        }

        /// <summary>
        /// Any pointer button starts a drag here, while Unity's ScrollRect ignores all but the left
        /// one. Nothing zeroes the velocity when the pointer goes down, as Unity's
        /// OnInitializePotentialDrag does, so a glide goes on until the drag begins; LateUpdate
        /// then blends the velocity toward the drag's speed.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive() || content == null) { return; }
            UpdateBounds();
            m_ContentStartPosition = content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive()) { return; }
            UpdateBounds();
            // The drag is measured in screen pixels from the press position and used as is in the
            // content's units. Unity converts the pointer into the viewport's local space and
            // measures from where the drag began. So here the content jumps by the drag threshold
            // at the start and moves too far or too little when the canvas is scaled.
            var position = m_ContentStartPosition + (eventData.position - eventData.pressPosition);
            var offset = CalculateOffset(position - content.anchoredPosition);
            position += offset;
            if (m_MovementType == MovementType.Elastic)
            {
                for (int axis = 0; axis < 2; axis++)
                {
                    if (offset[axis] != 0) { position[axis] = position[axis] - RubberDelta(offset[axis], m_ViewBounds.size[axis]); }
                }
            }
            SetContentAnchoredPosition(position);
        }

        public virtual void OnEndDrag(PointerEventData eventData) { m_Dragging = false; }

        /// <summary>The mouse wheel: never sent by the host (a touch screen has none).</summary>
        public virtual void OnScroll(PointerEventData data) { }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            var current = content.anchoredPosition;
            if (!m_Horizontal) { position.x = current.x; }
            if (!m_Vertical) { position.y = current.y; }
            if (position != current)
            {
                content.anchoredPosition = position;
                UpdateBounds();
            }
        }

        protected virtual void LateUpdate()
        {
            if (content == null) { return; }
            UpdateBounds();
            var dt = Time.unscaledDeltaTime;
            var offset = CalculateOffset(Vector2.zero);
            if (!m_Dragging && (offset != Vector2.zero || m_Velocity != Vector2.zero))
            {
                var position = content.anchoredPosition;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (m_MovementType == MovementType.Elastic && offset[axis] != 0)
                    {
                        var speed = m_Velocity[axis];
                        position[axis] = Mathf.SmoothDamp(position[axis], position[axis] + offset[axis], ref speed, m_Elasticity, Mathf.Infinity, dt);
                        m_Velocity[axis] = Mathf.Abs(speed) < 1 ? 0 : speed;
                    }
                    else if (m_Inertia)
                    {
                        m_Velocity[axis] *= Mathf.Pow(m_DecelerationRate, dt);
                        if (Mathf.Abs(m_Velocity[axis]) < 1) { m_Velocity[axis] = 0; }
                        position[axis] += m_Velocity[axis] * dt;
                    }
                    else
                    {
                        m_Velocity[axis] = 0;
                    }
                }
                if (m_MovementType == MovementType.Clamped) { position += CalculateOffset(position - content.anchoredPosition); }
                SetContentAnchoredPosition(position);
            }
            if (m_Dragging && m_Inertia && dt > 0)
            {
                var newVelocity = (content.anchoredPosition - m_PrevPosition) / dt;
                m_Velocity = Vector2.Lerp(m_Velocity, newVelocity, dt * 10);
            }
            if (!Same(m_ViewBounds, m_PrevViewBounds) || !Same(m_ContentBounds, m_PrevContentBounds) || content.anchoredPosition != m_PrevPosition)
            {
                m_OnValueChanged.Invoke(normalizedPosition);
                UpdatePrevData();
            }
        }

        protected override void OnDisable()
        {
            m_Dragging = false;
            m_Velocity = Vector2.zero;
            base.OnDisable();
        }

        static bool Same(Bounds a, Bounds b) { return a.center == b.center && a.extents == b.extents; }

        static float RubberDelta(float overStretching, float viewSize)
        {
            return (1 - 1 / (Mathf.Abs(overStretching) * 0.55f / viewSize + 1)) * viewSize * Mathf.Sign(overStretching);
        }

        protected void UpdatePrevData()
        {
            m_PrevPosition = content == null ? Vector2.zero : content.anchoredPosition;
            m_PrevViewBounds = m_ViewBounds;
            m_PrevContentBounds = m_ContentBounds;
        }

        /// <summary>The view's and the content's rectangles in the view's space; content smaller than the view counts as the view's size.</summary>
        protected void UpdateBounds()
        {
            var view = viewRect.rect;
            m_ViewBounds = new Bounds(view.center, view.size);
            if (content == null)
            {
                m_ContentBounds = new Bounds();
                return;
            }
            var corners = new Vector3[4];
            content.GetLocalCorners(corners);
            var b = new Bounds(viewRect.InverseTransformPoint(content.TransformPoint(corners[0])), Vector3.zero);
            for (int i = 1; i < 4; i++) { b.Encapsulate(viewRect.InverseTransformPoint(content.TransformPoint(corners[i]))); }
            var size = b.size;
            var center = b.center;
            var excess = m_ViewBounds.size - size;
            if (excess.x > 0) { center.x -= excess.x * (content.pivot.x - 0.5f); size.x = m_ViewBounds.size.x; }
            if (excess.y > 0) { center.y -= excess.y * (content.pivot.y - 0.5f); size.y = m_ViewBounds.size.y; }
            m_ContentBounds = new Bounds(center, size);
        }

        Vector2 CalculateOffset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted) { return offset; }
            Vector2 min = m_ContentBounds.min, max = m_ContentBounds.max;
            if (m_Horizontal)
            {
                min.x += delta.x;
                max.x += delta.x;
                if (min.x > m_ViewBounds.min.x) { offset.x = m_ViewBounds.min.x - min.x; }
                else if (max.x < m_ViewBounds.max.x) { offset.x = m_ViewBounds.max.x - max.x; }
            }
            if (m_Vertical)
            {
                min.y += delta.y;
                max.y += delta.y;
                if (max.y < m_ViewBounds.max.y) { offset.y = m_ViewBounds.max.y - max.y; }
                else if (min.y > m_ViewBounds.min.y) { offset.y = m_ViewBounds.min.y - min.y; }
            }
            return offset;
        }
    }
}

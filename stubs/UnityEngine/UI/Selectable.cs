// Stand-in for the Unity engine: UnityEngine.UI Selectable, Slider and Scrollbar. No renderer: a
// transition changes nothing on screen; a press selects the pressed control, as the event system would.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        static Selectable selected;

        [SerializeField] Transition m_Transition = Transition.ColorTint;
        [SerializeField] bool m_Interactable = true;

        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        public virtual bool IsInteractable() { return m_Interactable; }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable() || selected == this) { return; }
            var previous = selected;
            selected = this;
            if (previous != null) { previous.OnDeselect(eventData); }
            OnSelect(eventData);
        }

        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }

        protected override void OnDisable()
        {
            if (selected == this) { selected = null; }
            base.OnDisable();
        }
    }

    /// <summary>A slider: its value kept between min and max; a drag moves it by the distance over the slider's length.</summary>
    public partial class Slider : Selectable, IDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] Direction m_Direction = Direction.LeftToRight;
        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); } } }
        public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } } }

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } }

        void Set(float input) { Set(input, true); }

        protected virtual void Set(float input, bool sendCallback)
        {
            var v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) { v = Mathf.Round(v); }
            if (m_Value == v) { return; }
            m_Value = v;
            if (sendCallback) { m_OnValueChanged.Invoke(v); }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) { return; }
            var horizontal = m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft;
            var length = horizontal ? rectTransformSize.x : rectTransformSize.y;
            if (length <= 0) { return; }
            // The value moves by the pointer's screen movement over the rect's width or height,
            // and a press does nothing. Unity's Slider instead puts the value where the pointer
            // lies along the handle's area, on press as well as on drag.
            var moved = (horizontal ? eventData.delta.x : eventData.delta.y) / length;
            if (m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom) { moved = -moved; }
            Set(m_Value + moved * (m_MaxValue - m_MinValue));
        }

        Vector2 rectTransformSize { get { return ((RectTransform)transform).rect.size; } }
    }

    public partial class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

        [SerializeField] Direction m_Direction = Direction.LeftToRight;
        [SerializeField] float m_Value;

        public Direction direction { get { return m_Direction; } set { m_Direction = value; } }
        /// <summary>
        /// Setting only clamps to 0 to 1 and calls nothing; Unity's Scrollbar also raises
        /// onValueChanged and has size and numberOfSteps.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }
}

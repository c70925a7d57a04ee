// Stand-in for the Unity engine: UnityEngine.UI Toggle and the members of ToggleGroup it uses (a click
// flips the toggle as the engine's would; a group keeps at most one of its toggles on); the Animator's
// state info (art is blank: every clip is empty, so a state played is at its end at once); ParticleSystem.Pause;
// Vector4's component indexer and division.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>An on/off control: a click flips isOn, and a change is sent to onValueChanged.</summary>
    public partial class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; SetToggleGroup(m_Group, true); }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group, false);
        }

        protected override void OnDisable()
        {
            SetToggleGroup(null, false);
            base.OnDisable();
        }

        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            var oldGroup = m_Group;
            if (m_Group != null) { m_Group.UnregisterToggle(this); }
            if (setMemberValue) { m_Group = newGroup; }
            if (newGroup != null && IsActive()) { newGroup.RegisterToggle(this); }
            // Joining a new group while on turns the group's other toggles off.
            if (newGroup != null && newGroup != oldGroup && isOn && IsActive()) { newGroup.NotifyToggleOn(this); }
        }

        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) { return; }
            m_IsOn = value;
            if (m_Group != null && IsActive())
            {
                // In a group that does not allow all off, the last toggle on stays on.
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
            }
            if (sendCallback) { onValueChanged.Invoke(m_IsOn); }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) { return; }
            isOn = !isOn;
        }
    }

    public partial class ToggleGroup
    {
        [SerializeField] bool m_AllowSwitchOff;

        [NonSerialized] readonly List<Toggle> m_Toggles = new List<Toggle>();

        public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

        /// <summary>Turns every other toggle of the group off.</summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            if (toggle == null || !m_Toggles.Contains(toggle)) { throw new ArgumentException("Toggle " + toggle + " is not part of ToggleGroup " + this); }
            foreach (var t in m_Toggles.ToArray())
            {
                if (t == toggle) { continue; }
                t.isOn = false;
            }
        }

        public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }

        public void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle)) { m_Toggles.Add(toggle); }
        }

        public bool AnyTogglesOn() { return m_Toggles.Exists(t => t.isOn); }
    }
}

namespace UnityEngine
{
    /// <summary>The state an animator layer is in. Clips are empty placeholders: a state that was played has reached its end.</summary>
    public partial struct AnimatorStateInfo
    {
        internal string stateName;
        internal float time;

        public bool IsName(string name)
        {
            if (stateName == null || name == null) { return false; }
            // The engine matches either the state name alone or "Layer.State".
            return name == stateName || name.EndsWith("." + stateName);
        }

        public float normalizedTime { get { return time; } }

        /// <summary>An empty clip does not loop.</summary>
        public bool loop { get { return false; } }
    }

    public partial class Animator
    {
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var info = new AnimatorStateInfo { stateName = stateName, time = normalizedTime };
            if (stateName != null) { info.time = Mathf.Max(normalizedTime, 1f); }
            return info;
        }

        /// <summary>No controller transitions run here.</summary>
        public bool IsInTransition(int layerIndex) { return false; }

        /// <summary>Evaluates the animator: nothing to evaluate with empty clips.</summary>
        public void Update(float deltaTime) { }
    }

    public partial struct Vector4
    {
        /// <summary>Components by index: 0 x, 1 y, 2 z, 3 w.</summary>
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return x;
                    case 1: return y;
                    case 2: return z;
                    case 3: return w;
                    default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
                }
            }
            set
            {
                switch (index)
                {
                    case 0: x = value; break;
                    case 1: y = value; break;
                    case 2: z = value; break;
                    case 3: w = value; break;
                    default: throw new IndexOutOfRangeException("Invalid Vector4 index!");
                }
            }
        }

        public static Vector4 operator /(Vector4 a, float d) { return new Vector4(a.x / d, a.y / d, a.z / d, a.w / d); }
    }

    public sealed partial class ParticleSystem
    {
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (var p in Systems(withChildren)) { p.playing = false; } }
    }
}

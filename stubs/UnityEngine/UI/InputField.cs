// Stand-in for the Unity engine: UnityEngine.UI.InputField. No keyboard: the host types for the user
// (HostType), the text passing through the field's validation and limit as typed characters would.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class InputField : Selectable, IPointerClickHandler
    {
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] Text m_TextComponent;
        [SerializeField] Graphic m_Placeholder;
        [SerializeField] string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] LineType m_LineType = LineType.SingleLine;
        [SerializeField] bool m_ReadOnly;
        [SerializeField] bool m_CustomCaretColor;
        [SerializeField] Color m_SelectionColor = new Color(168f / 255, 206f / 255, 255f / 255, 192f / 255);
        [SerializeField] bool m_HideMobileInput;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [NonSerialized] OnValidateInput m_OnValidateInput;

        /// <summary>The label showing the text: the prefab stand-in does not build the engine's own children, so one is made on first use.</summary>
        public Text textComponent
        {
            get
            {
                if (ReferenceEquals(m_TextComponent, null) && !ReferenceEquals(gameObjectRef, null))
                {
                    var go = new GameObject("Text", gameObject.isAsset);
                    go.transform.SetParent(transform, false);
                    m_TextComponent = go.AddComponent<Text>();
                    m_TextComponent.text = m_Text;
                }
                return m_TextComponent;
            }
        }

        public Graphic placeholder { get { return m_Placeholder; } }
        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
        public LineType lineType { get { return m_LineType; } set { m_LineType = value; } }
        public bool readOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }
        public bool customCaretColor { get { return m_CustomCaretColor; } set { m_CustomCaretColor = value; } }
        public Color selectionColor { get { return m_SelectionColor; } set { m_SelectionColor = value; } }
        public bool shouldHideMobileInput { get { return m_HideMobileInput; } set { m_HideMobileInput = value; } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } }
        public OnValidateInput onValidateInput { get { return m_OnValidateInput; } set { m_OnValidateInput = value; } }

        /// <summary>Setting the text validates it as typed characters and fires onValueChanged when it changed.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                var accepted = Accept(value);
                if (m_Text == accepted) { return; }
                m_Text = accepted;
                m_OnValueChanged.Invoke(m_Text);
                UpdateLabel();
            }
        }

        string Accept(string value)
        {
            value = (value ?? "").Replace("\0", "");
            if (m_LineType == LineType.SingleLine) { value = value.Replace("\n", "").Replace("\t", ""); }
            var count = m_CharacterLimit > 0 ? Math.Min(m_CharacterLimit, value.Length) : value.Length;
            if (m_OnValidateInput == null) { return value.Substring(0, count); }
            var result = "";
            for (int i = 0; i < count; i++)
            {
                var c = m_OnValidateInput(result, result.Length, value[i]);
                if (c != 0) { result += c; }
            }
            return result;
        }

        /// <summary>The host's typing: sets the text, then fires the change and end-edit events.</summary>
        internal void HostType(string value)
        {
            if (!IsActive() || !IsInteractable() || m_ReadOnly)
            {
                EngineHost.Log("[Input] " + name + " does not take typing (inactive, not interactable or read-only)");
                return;
            }
            // Unlike the text setter, this always fires onValueChanged, even when the accepted
            // text equals the old one.
            m_Text = Accept(value);
            UpdateLabel();
            m_OnValueChanged.Invoke(m_Text);
            m_OnEndEdit.Invoke(m_Text);
        }

        public void ForceLabelUpdate() { UpdateLabel(); }

        void UpdateLabel()
        {
            if (m_TextComponent != null) { m_TextComponent.text = m_Text; }
            if (m_Placeholder != null) { m_Placeholder.enabled = string.IsNullOrEmpty(m_Text); }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        /// <summary>Opens the keyboard on a device; the host types instead.</summary>
        public virtual void OnPointerClick(PointerEventData eventData) { }

        internal override string Describe() { return "input=\"" + m_Text.Replace("\n", "\\n") + "\""; }
    }
}

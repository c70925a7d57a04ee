// Stand-in for the Unity engine: UnityEngine.UI.InputField (to be completed).
namespace UnityEngine.UI
{
    public class InputField : EventSystems.UIBehaviour
    {
        public string text { get; set; }

        /// <summary>The host's typing: sets the text, then fires the change and end-edit events.</summary>
        internal void HostType(string value) { text = value; }
    }
}

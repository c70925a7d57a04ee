// Stand-in for the Unity engine: the event system's data and handler interfaces. No touch screen:
// the host (EngineHost.Tap/Drag) sends these events for the user.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnRectTransformDimensionsChange() { }
        protected virtual void OnValidate() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public partial class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }
        internal EventSystem currentInputModule;
        public bool used { get; private set; }
        public void Use() { used = true; }
        public GameObject selectedObject { get; set; }
    }

    public enum PointerEventButton { Left, Right, Middle }

    public partial class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        /// <summary>
        /// Both cameras are always null, where Unity gives the camera of the pointer's press or
        /// hit.
        /// </summary>
        public Object pressEventCamera { get { return null; } }
        public Object enterEventCamera { get { return null; } }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerEnter { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; } = 1;
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; } = true;
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public partial struct RaycastResult
    {
        public GameObject gameObject { get; set; }
        public float distance;
        public int depth;
        public Vector2 screenPosition;
    }

    public partial class EventSystem : UIBehaviour
    {
        static EventSystem instance;

        public static EventSystem current
        {
            get
            {
                // Unity gives null when there is no event system; this makes one on first read,
                // kept across scene loads.
                if (instance == null)
                {
                    var go = new GameObject("EventSystem");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<EventSystem>();
                }
                return instance;
            }
            set { instance = value; }
        }

        /// <summary>No renderer: the pointer is over the object the host is pressing, so what is hit is every
        /// raycast target inside it (an active Graphic with raycastTarget on), the last drawn first, then that object.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // Unlike Unity, which clears raycastResults first and sorts the hits by depth, this
            // only appends, and adds nothing when the host presses nothing.
            if (EngineHost.pressed != null)
            {
                AddTargetsWithin(EngineHost.pressed.transform, eventData, raycastResults);
                raycastResults.Add(new RaycastResult { gameObject = EngineHost.pressed, screenPosition = eventData.position });
            }
        }

        static void AddTargetsWithin(Transform t, PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            for (int i = t.children.Count - 1; i >= 0; i--)
            {
                var child = t.children[i];
                if (!child.gameObject.activeInHierarchy) { continue; }
                AddTargetsWithin(child, eventData, raycastResults);
                var graphic = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<UI.Graphic>(child.gameObject.components));
                if (graphic != null && !graphic.destroyed && graphic.isActiveAndEnabled && graphic.raycastTarget)
                {
                    raycastResults.Add(new RaycastResult { gameObject = child.gameObject, screenPosition = eventData.position });
                }
            }
        }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
}

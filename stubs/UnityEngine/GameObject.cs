// Stand-in for the Unity engine: GameObject, the node of the object hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        internal int order;
        /// <summary>A prefab stand-in no component is named after (art, an animation): it holds whatever component its users ask of it.</summary>
        internal bool anyComponent;
        /// <summary>The root of a prefab stand-in (or of its clone): it also holds the engine's own components (a CanvasGroup,
        /// an Animator, ...) its users ask of it, as the editor-made prefab did beside its named component.</summary>
        internal bool engineComponents;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) { AddComponent(t); }
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            var t = new RectTransform();
            t.gameObjectRef = this;
            components.Add(t);
            World.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed) { return false; }
                for (var t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfFlag) { return false; }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) { return; }
            var was = activeInHierarchy;
            activeSelfFlag = value;
            var now = activeInHierarchy;
            if (was != now) { World.OnActiveChanged(this, now); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type) { return World.AddComponent(this, type, !isAsset); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) { return c; }
            }
            if (anyComponent && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) { return World.AddPrefabComponent(this, type); }
            if (InPrefab() && type.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) { return AddComponent(type); }
            return null;
        }

        /// <summary>Whether the object stands in a prefab stand-in's tree (its root or an object made for its fields): the editor-made
        /// objects of a prefab also carried the engine's own components (a CanvasGroup on a thumbnail, ...) their users ask of them.</summary>
        bool InPrefab()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.engineComponents) { return true; }
            }
            return false;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            if (all.Length == 0 && anyComponent && includeInactive && typeof(Component).IsAssignableFrom(typeof(T)) && typeof(T).Assembly != typeof(GameObject).Assembly) { return (T)(object)GetComponent(typeof(T)); }
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeSelfFlag) { return; }
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray()) { Collect(child.gameObject, includeInactive, list); }
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) { return c; }
            }
            return default(T);
        }

        public void SendMessage(string methodName) { World.Send(this, methodName, null); }

        public static GameObject Find(string name)
        {
            return World.Roots().Select(r => World.FindPath(r, name, true)).FirstOrDefault(g => g != null);
        }
    }
}

// Stand-in for the Unity engine: the player loop (objects, messages, coroutines, frames, scenes, prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> sceneLoads = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();
        internal static string activeSceneName = "";
        internal static int errors;

        internal static void Reset()
        {
            foreach (var r in roots.ToArray()) { DestroyNow(r); }
            roots.Clear();
            destroyQueue.Clear();
            timedDestroy.Clear();
            sceneLoads.Clear();
            activeSceneName = "";
            errors = 0;
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) { roots.Add(go); }
        }

        internal static void AddRoot(GameObject go) { if (!go.isAsset && !roots.Contains(go)) { roots.Add(go); } }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static IEnumerable<GameObject> Roots() { return roots.ToArray(); }

        internal static Transform TransformOf(Object o)
        {
            return o is GameObject g ? g.transform : (o as Component)?.transform;
        }

        static void Walk(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var c in go.transform.children.ToArray()) { Walk(c.gameObject, list); }
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject>();
            Walk(go, list);
            return list;
        }

        internal static List<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToArray()) { Walk(r, list); }
            return list;
        }

        internal static IEnumerable<Component> AllComponents()
        {
            return AllObjects().SelectMany(g => g.components.ToArray()).Where(c => !c.destroyed);
        }

        internal static GameObject FindPath(GameObject root, string path, bool includeInactive)
        {
            // "name#n" (n from 1) is the n-th object of that name where several share it (cards in a hand).
            var parts = path.Split('/');
            string Name(string part) { var k = part.LastIndexOf('#'); return k > 0 && int.TryParse(part.Substring(k + 1), out _) ? part.Substring(0, k) : part; }
            int Nth(string part) { var k = part.LastIndexOf('#'); return k > 0 && int.TryParse(part.Substring(k + 1), out var n) ? n : 1; }
            var skip = Nth(parts[0]);
            foreach (var start in Subtree(root))
            {
                if (start.name != Name(parts[0]) || (!includeInactive && !start.activeInHierarchy)) { continue; }
                var t = start.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.children.Where(c => c.name == Name(parts[i]) && (includeInactive || c.gameObject.activeInHierarchy)).Skip(Nth(parts[i]) - 1).FirstOrDefault();
                }
                if (t != null && --skip == 0) { return t.gameObject; }
            }
            return null;
        }

        // ---- components and messages ----

        internal static Component AddComponent(GameObject go, Type type, bool live)
        {
            if (typeof(Transform).IsAssignableFrom(type)) { return go.transform; }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && !t.IsAbstract && go.GetComponent(t) == null) { AddComponent(go, t, live); }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = go;
            go.components.Add(c);
            if (live && go.activeInHierarchy) { Activate(c); }
            return c;
        }

        /// <summary>A component asked of a prefab stand-in that names none (anyComponent): added with its editor-wired
        /// fields filled, as on a prefab carrying it, before its Awake.</summary>
        internal static Component AddPrefabComponent(GameObject go, Type type)
        {
            var c = AddComponent(go, type, false);
            var before = new HashSet<GameObject>(Subtree(go));
            Fill(c, go, 0, new HashSet<Type> { type });
            if (go.isAsset) { return c; }
            // On a live object (a clone) the objects made for the fields are live too, and wake as on Instantiate.
            var made = Subtree(go).Where(g => !before.Contains(g)).ToList();
            foreach (var g in made) { g.isAsset = false; }
            if (go.activeInHierarchy) { Activate(c); }
            foreach (var g in made.Where(g => g.activeInHierarchy))
            {
                foreach (var mc in g.components.ToArray()) { Activate(mc); }
            }
            return c;
        }

        /// <summary>Awake (once) then OnEnable, as when a component's object becomes active.</summary>
        static void Activate(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) { return; }
            if (!b.awakened)
            {
                b.awakened = true;
                Send(b, "Awake");
            }
            if (b.enabledFlag && !c.destroyed && b.gameObject.activeInHierarchy) { Send(b, "OnEnable"); }
        }

        internal static void OnActiveChanged(GameObject go, bool active)
        {
            foreach (var g in Subtree(go))
            {
                if (g != go && !g.activeSelfFlag) { continue; }
                if (g != go && !IsActivePath(g, go)) { continue; }
                foreach (var c in g.components.ToArray())
                {
                    if (active) { Activate(c); }
                    else if (c is Behaviour b && b.awakened)
                    {
                        if (b.enabledFlag) { Send(b, "OnDisable"); }
                        if (b is MonoBehaviour mb) { mb.StopAllCoroutines(); }
                    }
                }
            }
        }

        static bool IsActivePath(GameObject g, GameObject top)
        {
            for (var t = g.transform; t != null && t.gameObject != top; t = t.parent)
            {
                if (!t.gameObject.activeSelfFlag) { return false; }
            }
            return true;
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            var key = type.FullName + "::" + name;
            if (methods.TryGetValue(key, out var m)) { return m; }
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) { break; }
            }
            methods[key] = m;
            return m;
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) { return; }
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                // Any message method that returns an IEnumerator is started here as a coroutine,
                // whereas Unity does this only for certain messages such as Start, not for Awake
                // or Update.
                if (result is IEnumerator routine && c is MonoBehaviour mb) { mb.StartCoroutine(routine); }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (var c in go.components.ToArray()) { Send(c, name, arg); }
        }

        internal static void Broadcast(string name, object arg)
        {
            foreach (var c in AllComponents().ToArray())
            {
                if (c is Behaviour b && b.awakened && b.isActiveAndEnabled) { Send(c, name, arg); }
            }
        }

        // ---- the frame ----

        internal static void Frame()
        {
            Time.Advance();
            RunSceneLoads();
            var behaviours = AllComponents().OfType<MonoBehaviour>().ToArray();
            foreach (var b in behaviours)
            {
                if (!b.started && b.awakened && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in behaviours)
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled) { Send(b, "Update"); }
            }
            RunCoroutines(false);
            foreach (var b in behaviours)
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled) { Send(b, "LateUpdate"); }
            }
            RunCoroutines(true);
            foreach (var pair in timedDestroy.ToArray())
            {
                if (pair.Key <= Time.time)
                {
                    timedDestroy.Remove(pair);
                    Destroy(pair.Value);
                }
            }
            foreach (var o in destroyQueue.ToArray()) { DestroyNow(o); }
            destroyQueue.Clear();
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var mb in AllComponents().OfType<MonoBehaviour>().ToArray())
            {
                foreach (var co in mb.coroutines.ToArray())
                {
                    if (!mb.destroyed && co.Ready(endOfFrame)) { co.Step(); }
                }
            }
        }

        // ---- destruction ----

        internal static void Destroy(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed || o.destroyPending) { return; }
            o.destroyPending = true;
            destroyQueue.Add(o);
        }

        internal static void DestroyLater(Object o, float t) { timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, o)); }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) { return; }
            if (o is GameObject go)
            {
                var all = Subtree(go);
                if (go.activeInHierarchy)
                {
                    foreach (var g in all)
                    {
                        if (!g.activeInHierarchy) { continue; }
                        foreach (var c in g.components.OfType<Behaviour>().ToArray())
                        {
                            if (c.awakened && c.enabledFlag) { Send(c, "OnDisable"); }
                        }
                    }
                }
                foreach (var g in all)
                {
                    foreach (var c in g.components.ToArray())
                    {
                        if (c is Behaviour b && b.awakened) { Send(c, "OnDestroy"); }
                        if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); }
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                }
                var p = go.transform.parentRef;
                if (p != null) { p.children.Remove(go.transform); }
                roots.Remove(go);
            }
            else if (o is Component c)
            {
                // Unity refuses to destroy a Transform and logs an error, whereas here destroying
                // it destroys the whole GameObject.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b && b.awakened)
                {
                    if (b.enabledFlag && b.gameObject.activeInHierarchy) { Send(b, "OnDisable"); }
                    Send(b, "OnDestroy");
                }
                if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var t = TransformOf(target);
            // Unity accepts only root objects or components on them and warns otherwise, whereas
            // here an object anywhere in a hierarchy marks its root to be kept.
            if (t != null) { t.root.gameObject.keepOnLoad = true; }
        }

        // ---- scenes ----

        internal static AsyncOperation LoadScene(string name)
        {
            var op = new AsyncOperation();
            sceneLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        static void RunSceneLoads()
        {
            foreach (var pair in sceneLoads.ToArray())
            {
                var op = pair.Value;
                // A load reaches 0.9 on the first frame that sees it. If activation is allowed,
                // the scene opens in that same frame, so it never spans the several frames Unity's
                // load can take. With activation held back, the load waits at 0.9, as in Unity.
                if (op.progress < 0.9f)
                {
                    op.progress = 0.9f;
                    if (!op.allowSceneActivation) { continue; }
                }
                if (!op.allowSceneActivation) { continue; }
                sceneLoads.Remove(pair);
                OpenScene(pair.Key);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static void OpenScene(string name)
        {
            foreach (var r in roots.ToArray())
            {
                if (!r.keepOnLoad) { DestroyNow(r); }
            }
            activeSceneName = name;
            // No scene asset is read. A scene is a new root object carrying the MonoBehaviour
            // named after it plus "Scene" (a scene "Title" needs a TitleScene component). The
            // roots not kept by DontDestroyOnLoad were already destroyed at once above, sending
            // OnDisable and OnDestroy.
            var type = FindType(name + "Scene", typeof(MonoBehaviour));
            var go = new GameObject(name + "Scene");
            if (type == null)
            {
                Debug.LogError("Scene '" + name + "' has no component " + name + "Scene");
                return;
            }
            go.AddComponent(type);
        }

        internal static Type FindType(string name, Type baseType)
        {
            var key = baseType.Name + ":" + name;
            if (typesByName.TryGetValue(key, out var found)) { return found; }
            // The game's assemblies are those loaded beside the engine (a host may load several games side by side).
            foreach (var asm in System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(World).Assembly).Assemblies)
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                {
                    if (t.Name == name && !t.IsAbstract && baseType.IsAssignableFrom(t) && (found == null || t.Assembly != typeof(World).Assembly))
                    {
                        found = t;
                    }
                }
            }
            typesByName[key] = found;
            return found;
        }

        // ---- prefabs: a GameObject carrying the component named like the asset, its editor-wired fields filled ----

        const int PrefabDepth = 4;
        // Arrays of parts are indexed by the tabs and slots the editor made: four, enough for each index the code
        // names (the mission list's four tabs), unless an enum of their class names them (see NestedEnumLength).
        const int PrefabArrayLength = 4;
        // Arrays of records are often indexed by the rows the editor made (a status panel's six parameters).
        const int RecordArrayLength = 6;

        internal static GameObject BuildPrefab(string path)
        {
            // Nothing is loaded from an asset. The text after the last '/' or '|' names both the
            // new object and the component looked for, so "Parts/Story/CharacterParts" gives an
            // object CharacterParts carrying CharacterParts if that type exists, else
            // StoryCharacterParts.
            var name = path.Substring(path.LastIndexOfAny(new[] { '/', '|' }) + 1);
            var go = new GameObject(name, true);
            var type = FindType(name, typeof(Component));
            if (type == null)
            {
                // "Parts/Story/CharacterParts": the folder names the area the component's name starts with.
                var folders = path.Split('/', '|');
                if (folders.Length > 1) { type = FindType(folders[folders.Length - 2] + name, typeof(Component)); }
            }
            if (type != null)
            {
                var c = AddComponent(go, type, false);
                Fill(c, go, 0, new HashSet<Type> { type });
            }
            go.anyComponent = type == null;
            go.engineComponents = type != null;
            return go;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) { return false; }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static IEnumerable<FieldInfo> ProjectFields(Type type)
        {
            for (var t = type; t != null && t.Assembly != typeof(World).Assembly && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f)) { yield return f; }
                }
            }
        }

        static bool IsWireable(Type t)
        {
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        static Object MakeChild(Type t, string name, GameObject parent, int depth, HashSet<Type> path)
        {
            var child = new GameObject(name, true);
            child.transform.SetParent(parent.transform, false);
            if (t == typeof(GameObject)) { return child; }
            var c = AddComponent(child, t, false);
            if (depth < PrefabDepth && !path.Contains(t))
            {
                path.Add(t);
                Fill(c, child, depth + 1, path);
                path.Remove(t);
            }
            else
            {
                // Past the depth no more objects are made, but Unity still gives every serialized
                // plain class field (UnityEvents, settings) a value.
                foreach (var f in ProjectFields(t))
                {
                    if (IsSerializableClass(f.FieldType) && f.GetValue(c) == null) { f.SetValue(c, NewInstance(f.FieldType)); }
                }
            }
            return t == typeof(Transform) || t == typeof(RectTransform) ? child.transform : c;
        }

        static void Fill(object target, GameObject owner, int depth, HashSet<Type> path)
        {
            // Each field's objects stand under a group of their own, as in an editor-made prefab,
            // so that code hiding a field's parent hides that group only.
            Func<string, GameObject> group = n =>
            {
                var g = new GameObject(n + "Group", true);
                g.transform.SetParent(owner.transform, false);
                return g;
            };
            var fields = ProjectFields(target.GetType()).ToList();
            foreach (var f in fields)
            {
                var ft = f.FieldType;
                if (IsWireable(ft))
                {
                    if (f.GetValue(target) == null) { f.SetValue(target, OwnComponent(target, f) ?? MakeChild(ft, f.Name, group(f.Name), depth, path)); }
                }
                else if (ft.IsArray && IsWireable(ft.GetElementType()))
                {
                    // Parts keyed by an enum (their first field) stand once for each of its values, as a row does.
                    FieldInfo key = null;
                    var keys = ft.GetElementType().BaseType == typeof(MonoBehaviour) ? Keys(ft.GetElementType(), out key) : null;
                    // Texts are rows a panel shows (a profile's six lines), as many as a record list's.
                    var arr = Array.CreateInstance(ft.GetElementType(), keys?.Length ?? DeckSlots(f) ?? (typeof(UI.Text).IsAssignableFrom(ft.GetElementType()) ? RecordArrayLength : NestedEnumLength(f.DeclaringType) ?? PrefabArrayLength));
                    var g = group(f.Name);
                    for (int i = 0; i < arr.Length; i++)
                    {
                        var element = MakeChild(ft.GetElementType(), f.Name + "[" + i + "]", g, depth, path);
                        if (keys != null) { key.SetValue(element, keys.GetValue(i)); }
                        arr.SetValue(element, i);
                    }
                    f.SetValue(target, arr);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsWireable(ft.GetGenericArguments()[0]))
                {
                    var list = (IList)Activator.CreateInstance(ft);
                    var g = group(f.Name);
                    for (int i = 0; i < PrefabArrayLength; i++) { list.Add(MakeChild(ft.GetGenericArguments()[0], f.Name + "[" + i + "]", g, depth, path)); }
                    f.SetValue(target, list);
                }
                else if (RecordElement(ft) is Type et && depth < PrefabDepth && !path.Contains(et))
                {
                    // An array or list of serializable records: the rows the editor made, each filled like a serializable
                    // field, under a group per row. A row keyed by an enum (its first field) stands once for each of the
                    // enum's values, one keyed by an int for each index; other lists have RecordArrayLength rows.
                    var keys = Keys(et, out var key);
                    var count = keys?.Length ?? DeckSlots(f) ?? RecordArrayLength;
                    var rows = ft.IsArray ? Array.CreateInstance(et, count) : (IList)Activator.CreateInstance(ft);
                    var g = group(f.Name);
                    path.Add(et);
                    for (int i = 0; i < count; i++)
                    {
                        var value = NewInstance(et);
                        if (keys != null) { key.SetValue(value, keys.GetValue(i)); }
                        else if (key != null && key.FieldType == typeof(int)) { key.SetValue(value, i); }
                        var sub = new GameObject(f.Name + "[" + i + "]", true);
                        sub.transform.SetParent(g.transform, false);
                        Fill(value, sub, depth + 1, path);
                        if (ft.IsArray) { rows[i] = value; } else { rows.Add(value); }
                    }
                    path.Remove(et);
                    f.SetValue(target, rows);
                }
                else if ((IsSerializableClass(ft) || IsSerializableStruct(ft)) && depth < PrefabDepth && !path.Contains(ft))
                {
                    var value = f.GetValue(target) ?? NewInstance(ft);
                    path.Add(ft);
                    // Its objects stand under a group of its own (made only when it has some).
                    var sub = new GameObject(f.Name + "Group", true);
                    Fill(value, sub, depth + 1, path);
                    if (sub.transform.childCount > 0) { sub.transform.SetParent(owner.transform, false); }
                    path.Remove(ft);
                    f.SetValue(target, value);
                }
                else if (IsSerializableClass(ft) && f.GetValue(target) == null)
                {
                    // Past the depth: no objects, but a value all the same (a button's onClick).
                    f.SetValue(target, NewInstance(ft));
                }
            }
            // A field named `xRoot` holds the objects of the class's other fields whose names begin with `x`, as the editor's
            // prefab does (`buttonRoot` holds `buttons`, `buttonTexts`; `titleRoot` holds `titleText`, `titleImage`).
            foreach (var r in fields.Where(f => f.Name.Length > 4 && f.Name.EndsWith("Root")))
            {
                var root = TransformOf(r.GetValue(target) as Object);
                if (root == null || root == owner.transform) { continue; }
                var prefix = r.Name.Substring(0, r.Name.Length - 4);
                foreach (var f in fields.Where(f => f != r && f.Name.StartsWith(prefix)))
                {
                    var g = owner.transform.children.FirstOrDefault(c => c.name == f.Name + "Group");
                    if (g != null && !root.IsChildOf(g)) { g.SetParent(root, false); }
                }
            }
        }

        /// <summary>The owner's own component for a field that names it: a component the owner's class requires, a mesh effect
        /// of a graphic (it changes the mesh of the graphic on its own object), or an engine component the field is named after
        /// (`rectTransform`, `cachedCanvasGroup`); null for other fields, whose objects the editor put under the owner.</summary>
        static Object OwnComponent(object target, FieldInfo f)
        {
            var ft = f.FieldType;
            if (!(target is Component owner) || ft == typeof(GameObject)) { return null; }
            var name = f.Name.StartsWith("cached") ? f.Name.Substring(6) : f.Name;
            var own = target.GetType().GetCustomAttributes<RequireComponent>(true).Any(r => r.m_Type0 == ft || r.m_Type1 == ft || r.m_Type2 == ft)
                || (owner is UI.Graphic && typeof(UI.BaseMeshEffect).IsAssignableFrom(ft))
                || (ft.Assembly == typeof(World).Assembly && string.Equals(name, ft.Name, StringComparison.OrdinalIgnoreCase));
            if (!own) { return null; }
            if (ft == typeof(Transform) || ft == typeof(RectTransform)) { return owner.transform; }
            return owner.gameObject.GetComponent(ft) ?? AddComponent(owner.gameObject, ft, false);
        }

        /// <summary>Slots the editor made one per card of a deck: its main and sub students ("mainX" beside "subX": 3 and 2), its
        /// students ("students": 3 main and 2 sub) and its yokai ("yokai..." arrays: 5); null for other arrays.</summary>
        static int? DeckSlots(FieldInfo f)
        {
            if (f.Name.StartsWith("sub") && f.DeclaringType.GetField("main" + f.Name.Substring(3), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) { return 2; }
            if (f.Name.StartsWith("main") && f.DeclaringType.GetField("sub" + f.Name.Substring(4), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) { return 3; }
            if (f.Name.StartsWith("yokai") || f.Name == "students") { return 5; }
            return null;
        }

        /// <summary>The count of the values (but "None") of the enum declared in <paramref name="t"/>, which names the indices
        /// of its arrays of parts (UnitStrengthenParts' ViewMode: one content slot a tab); null where it declares none.</summary>
        static int? NestedEnumLength(Type t)
        {
            var e = t.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(n => n.IsEnum);
            return e == null ? (int?)null : Enum.GetNames(e).Count(n => n != "None");
        }

        /// <summary>The values of the enum that keys a row or element (its type's first serialized field), but "None",
        /// which names no row; null where the first field is no enum.</summary>
        static Array Keys(Type et, out FieldInfo key)
        {
            key = ProjectFields(et).FirstOrDefault();
            if (key == null || !key.FieldType.IsEnum) { return null; }
            return Enum.GetValues(key.FieldType).Cast<object>().Where(v => v.ToString() != "None").ToArray();
        }

        /// <summary>The record type of an array or list of serializable records; null for other types.</summary>
        static Type RecordElement(Type t)
        {
            var et = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            return et != null && IsSerializableRecord(et) ? et : null;
        }

        /// <summary>A [Serializable] class or struct of the project's own (not an engine or system type).</summary>
        static bool IsSerializableRecord(Type t)
        {
            return (IsSerializableClass(t) || (t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.IsDefined(typeof(SerializableAttribute), false)))
                && t.Assembly != typeof(World).Assembly && t.Assembly != typeof(object).Assembly;
        }

        /// <summary>A [Serializable] struct of the project's (its fields are wired like a serializable class's; the boxed copy is written back).</summary>
        static bool IsSerializableStruct(Type t)
        {
            return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.Assembly != typeof(World).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !t.IsGenericType
                && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object NewInstance(Type t)
        {
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(original, null)) { throw new ArgumentException("The Object you want to instantiate is null."); }
            var t = TransformOf(original);
            if (t == null)
            {
                var copy = (Object)NewInstance(original.GetType());
                CopyFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var srcRoot = t.gameObject;
            var dstRoot = CloneTree(srcRoot, map);
            dstRoot.name = srcRoot.name + "(Clone)";
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component sc && !(sc is Transform)) { CopyFields(sc, pair.Value, map); }
            }
            foreach (var g in Subtree(dstRoot)) { g.isAsset = false; }
            dstRoot.transform.parentRef = null;
            // worldPositionStays is never read. The clone keeps the original's local position,
            // rotation and scale under the new parent, whereas Unity, when the argument is true,
            // keeps its world placement.
            if (parent != null) { dstRoot.transform.parentRef = parent; parent.children.Add(dstRoot.transform); }
            else { roots.Add(dstRoot); }
            if (dstRoot.activeInHierarchy)
            {
                foreach (var g in Subtree(dstRoot))
                {
                    if (!g.activeInHierarchy) { continue; }
                    foreach (var c in g.components.ToArray()) { Activate(c); }
                }
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, true);
            dst.activeSelfFlag = src.activeSelfFlag;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.anyComponent = src.anyComponent;
            dst.engineComponents = src.engineComponents;
            map[src] = dst;
            map[src.transform] = dst.transform;
            var st = (RectTransform)src.transform;
            var dt = (RectTransform)dst.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            dt.anchorMin = st.anchorMin;
            dt.anchorMax = st.anchorMax;
            dt.pivot = st.pivot;
            dt.sizeDelta = st.sizeDelta;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) { continue; }
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectRef = dst;
                dst.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
            {
                var nchild = CloneTree(child.gameObject, map);
                nchild.transform.parentRef = dst.transform;
                dst.transform.children.Add(nchild.transform);
            }
            return dst;
        }

        /// <summary>Copies what Unity would serialize: engine state, and the project's serialized fields.</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                var engine = t.Assembly == typeof(World).Assembly;
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) { continue; }
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly && !engine) { continue; }
                    if (!engine && !IsSerialized(f)) { continue; }
                    f.SetValue(dst, MapValue(f.GetValue(src), map));
                }
            }
            if (src is Behaviour sb && dst is Behaviour db) { db.enabledFlag = sb.enabledFlag; }
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) { return null; }
            if (v is Object o) { return map != null && map.TryGetValue(o, out var m) ? m : o; }
            var t = v.GetType();
            if (t.IsValueType && IsSerializableRecord(t))
            {
                // A serializable struct (boxed): its references point into the clone too.
                var boxed = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, boxed, map);
                return boxed;
            }
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType || v is Delegate) { return v; }
            if (v is Array arr)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) { na.SetValue(MapValue(arr.GetValue(i), map), i); }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) { nl.Add(MapValue(e, map)); }
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass)
            {
                var copy = NewInstance(t);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }
    }
}

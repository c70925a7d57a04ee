// Stand-in for the Unity engine: the host's side, used by the Player (stubs/Player) and the tests.
// It starts the engine, runs frames, prints the hierarchy and sends the user's taps, typing and drags.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly object logLock = new object();
        static readonly List<string> log = new List<string>();
        internal static GameObject pressed;

        /// <summary>Where log lines go besides the in-memory log (standard error by default).</summary>
        public static TextWriter LogWriter { get; set; } = Console.Error;

        public static void Log(string line)
        {
            lock (logLock)
            {
                log.Add(line);
                LogWriter?.WriteLine(line);
            }
        }

        /// <summary>The log lines written since the engine started.</summary>
        public static string[] LogLines { get { lock (logLock) { return log.ToArray(); } } }

        /// <summary>Errors and exceptions logged since the engine started.</summary>
        public static int ErrorCount { get { return World.errors; } }

        /// <summary>Starts the engine afresh with <paramref name="dataFolder"/> as the device's data folder.</summary>
        public static void Start(string dataFolder)
        {
            World.Reset();
            lock (logLock) { log.Clear(); }
            Application.dataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            PlayerPrefs.Unload();
            pressed = null;
            Input.heldPhase = null;
        }

        /// <summary>Loads a scene as the build's first scene: at the next frame.</summary>
        public static void LoadScene(string name) { World.LoadScene(name); }

        public static void Frame() { World.Frame(); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) { World.Frame(); }
        }

        /// <summary>Runs frames until <paramref name="done"/> holds or <paramref name="maxFrames"/> have run; true if it held.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) { return true; }
                World.Frame();
                System.Threading.Thread.Sleep(1);
            }
            return done();
        }

        public static void Pause(bool paused) { World.Broadcast("OnApplicationPause", paused); }

        public static void Quit()
        {
            World.Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        // ---- what is on screen ----

        public static string Tree()
        {
            var sb = new StringBuilder();
            foreach (var r in World.Roots())
            {
                if (r.activeSelf) { Print(r, 0, sb); }
            }
            return sb.ToString();
        }

        static void Print(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            var comps = go.components.Where(c => !(c is Transform) && !c.destroyed).ToArray();
            if (comps.Length > 0) { sb.Append(" [").Append(string.Join(", ", comps.Select(c => c.GetType().Name))).Append(']'); }
            foreach (var c in comps)
            {
                var d = c.Describe();
                if (d != null) { sb.Append(' ').Append(d); }
            }
            sb.Append('\n');
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) { Print(child.gameObject, depth + 1, sb); }
            }
        }

        /// <summary>The text shown by every active Text in the hierarchy.</summary>
        public static string[] Texts()
        {
            return World.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Select(c => c.Describe()).Where(d => d != null).ToArray();
        }

        /// <summary>What the tree shows of the components of the active object at <paramref name="path"/> (its text, its sprite), or null.</summary>
        public static string Describe(string path)
        {
            var go = Find(path);
            return go == null ? null : string.Join(" ", go.components.Select(c => c.Describe()).Where(d => d != null));
        }

        /// <summary>Finds an active object by a '/'-separated path of names (from a root or from any object), or a name alone.</summary>
        public static GameObject Find(string path)
        {
            foreach (var r in World.Roots())
            {
                var found = World.FindPath(r, path, false);
                if (found != null) { return found; }
            }
            return null;
        }

        // ---- the user's input ----

        static T[] Handlers<T>(GameObject start, out GameObject target) where T : class
        {
            for (var t = start.transform; t != null; t = t.parent)
            {
                var hs = t.gameObject.components.Where(c => !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled)).OfType<T>().ToArray();
                if (hs.Length > 0)
                {
                    target = t.gameObject;
                    return hs;
                }
            }
            target = null;
            return new T[0];
        }

        /// <summary>A pointer pressed at the middle of the screen (no renderer: the object asked for is the one hit).</summary>
        static PointerEventData Pointer()
        {
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
            data.pressPosition = data.position;
            return data;
        }

        static GameObject Require(string path)
        {
            var go = Find(path);
            if (go == null) { throw new ArgumentException("no active object at " + path); }
            return go;
        }

        /// <summary>Press, release and click the object at <paramref name="path"/>, as the event system would.</summary>
        public static void Tap(string path) { Hold(path, 0); }

        /// <summary>Drags the object at <paramref name="path"/> by (dx, dy) in five steps.</summary>
        public static void Drag(string path, float dx, float dy)
        {
            var go = Require(path);
            var data = Pointer();
            pressed = go;
            try
            {
                foreach (var h in Handlers<IPointerDownHandler>(go, out var down)) { h.OnPointerDown(data); }
                Input.heldPhase = TouchPhase.Began;
                Input.heldPosition = data.position;
                data.dragging = true;
                foreach (var h in Handlers<IBeginDragHandler>(go, out var begin)) { h.OnBeginDrag(data); }
                var step = new Vector2(dx / 5f, dy / 5f);
                for (int i = 0; i < 5; i++)
                {
                    data.delta = step;
                    data.position += step;
                    foreach (var h in Handlers<IDragHandler>(go, out var drag)) { h.OnDrag(data); }
                    World.Frame();
                    Input.heldPhase = TouchPhase.Moved;
                    Input.heldPosition = data.position;
                }
                Input.heldPhase = null;
                foreach (var h in Handlers<IEndDragHandler>(go, out var end)) { h.OnEndDrag(data); }
                data.dragging = false;
                foreach (var h in Handlers<IPointerUpHandler>(go, out var up)) { h.OnPointerUp(data); }
            }
            finally
            {
                Input.heldPhase = null;
                pressed = null;
            }
        }

        /// <summary>Presses the object at <paramref name="path"/> with one finger held down while
        /// <paramref name="frames"/> frames run, then releases it (a long tap).</summary>
        public static void Hold(string path, int frames)
        {
            var go = Require(path);
            var data = Pointer();
            pressed = go;
            try
            {
                foreach (var h in Handlers<IPointerDownHandler>(go, out var down)) { h.OnPointerDown(data); }
                data.pointerPress = go;
                Input.heldPhase = TouchPhase.Began;
                Input.heldPosition = data.position;
                for (int i = 0; i < frames; i++)
                {
                    World.Frame();
                    Input.heldPhase = TouchPhase.Stationary;
                }
                Input.heldPhase = null;
                foreach (var h in Handlers<IPointerUpHandler>(go, out var up)) { h.OnPointerUp(data); }
                foreach (var h in Handlers<IPointerClickHandler>(go, out var click)) { h.OnPointerClick(data); }
            }
            finally
            {
                Input.heldPhase = null;
                pressed = null;
            }
        }

        /// <summary>Drags the object at <paramref name="path"/> and releases it over the object at
        /// <paramref name="target"/>, whose drop handler gets the dragged object.</summary>
        public static void Drop(string path, string target)
        {
            var go = Require(path);
            var over = Require(target);
            var data = Pointer();
            pressed = go;
            try
            {
                foreach (var h in Handlers<IPointerDownHandler>(go, out var down)) { h.OnPointerDown(data); }
                var dragHandlers = Handlers<IDragHandler>(go, out var dragged);
                data.pointerDrag = dragged;
                data.dragging = true;
                foreach (var h in Handlers<IBeginDragHandler>(go, out var begin)) { h.OnBeginDrag(data); }
                foreach (var h in dragHandlers) { h.OnDrag(data); }
                World.Frame();
                data.pointerEnter = over;
                data.pointerCurrentRaycast = new RaycastResult { gameObject = over, screenPosition = data.position };
                foreach (var h in Handlers<IDropHandler>(over, out var dropped)) { h.OnDrop(data); }
                foreach (var h in Handlers<IEndDragHandler>(go, out var end)) { h.OnEndDrag(data); }
                data.dragging = false;
                foreach (var h in Handlers<IPointerUpHandler>(go, out var up)) { h.OnPointerUp(data); }
            }
            finally
            {
                pressed = null;
            }
        }

        /// <summary>Sends <paramref name="method"/> to the object at <paramref name="path"/> as an animation clip's event reaches
        /// the components of its object (the art is blank, so its clips send none of their own).</summary>
        public static void Event(string path, string method) { Require(path).SendMessage(method); }

        /// <summary>Sets the text of the input field at <paramref name="path"/> and fires its change and end-edit events.</summary>
        public static void Type(string path, string text)
        {
            var go = Require(path);
            var field = go.GetComponent<UI.InputField>() ?? go.GetComponentInChildren<UI.InputField>();
            if (field == null) { throw new ArgumentException("no input field at " + path); }
            field.HostType(text);
        }
    }
}

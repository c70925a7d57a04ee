// Stand-in for the Unity engine: assets. Art and sound are blank placeholders named by their path;
// a GameObject asset is a prefab stand-in carrying the component named like the path's last segment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public partial class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Unity decodes PNG or JPG data, resizes the texture and gives false for data it can't
        /// decode; this keeps the size and is true for any non-null array.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null; }
        public void Apply() { }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
        public Vector4 border { get { return Vector4.zero; } }
        public float pixelsPerUnit { get { return 100; } }
        public Vector2 pivot { get { return new Vector2(texture.width / 2f, texture.height / 2f); } }

        /// <summary>
        /// Rect and pivot are ignored: the sprite always spans its whole texture with its pivot
        /// centred, where Unity uses the given ones.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture != null ? texture.name : "", texture = texture ?? new Texture2D(2, 2) };
        }
    }

    public partial class Font : Object { }
    public partial class Shader : Object { }

    public partial class Material : Object
    {
        public Material(Shader shader) { }
        /// <summary>
        /// Copies only the name, where Unity's copy constructor copies the source's shader and
        /// properties.
        /// </summary>
        public Material(Material source) { name = source.name; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public partial class TextAsset : Object
    {
        public string text { get; internal set; } = "";
        public byte[] bytes { get; internal set; } = new byte[0];
    }

    public partial class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MPEG = 13, OGGVORBIS = 14, WAV = 20 }

    public partial class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public partial class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    internal static class Assets
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The blank asset of type <paramref name="type"/> named by <paramref name="path"/>.</summary>
        internal static Object Make(Type type, string path)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                if (!prefabs.TryGetValue(path, out var go) || go.destroyed)
                {
                    go = World.BuildPrefab(path);
                    prefabs[path] = go;
                }
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return ((GameObject)Make(typeof(GameObject), path)).GetComponent(type);
            }
            Object asset;
            if (type == typeof(Sprite))
            {
                asset = new Sprite { texture = new Texture2D(2, 2) { name = path } };
            }
            else if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                asset = new Texture2D(2, 2);
            }
            else if (type == typeof(Material))
            {
                asset = new Material((Shader)null);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
            }
            asset.name = path;
            return asset;
        }
    }

    public static partial class Resources
    {
        /// <summary>
        /// Any path gives a blank asset, where Unity gives null when no asset of that type is
        /// there.
        /// </summary>
        public static T Load<T>(string path) where T : Object { return (T)Assets.Make(typeof(T), path); }
        public static Object Load(string path) { return Assets.Make(typeof(GameObject), path); }
        public static Object Load(string path, Type type) { return Assets.Make(type, path); }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { asset = Load<T>(path), isDone = true, progress = 1 };
        }

        public static T GetBuiltinResource<T>(string path) where T : Object { return (T)Assets.Make(typeof(T), path); }
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
    }

    /// <summary>An asset bundle file holds no real assets here: each asset asked for is a blank one named by its name, but
    /// where the bundle's file holds a JSON object with a member named like the asset, a data asset (a ScriptableObject)
    /// takes its serialized fields from it and a prefab its placeholder children.</summary>
    public partial class AssetBundle : Object
    {
        byte[] data;

        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path), data = File.ReadAllBytes(path) } : null;
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return binary != null && binary.Length > 0 ? new AssetBundle { name = "memory", data = binary } : null;
        }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public Object LoadAsset(string name, Type type)
        {
            var asset = Assets.Make(type, name);
            if (data == null || data.Length == 0 || data[0] != '{'
                || !(Newtonsoft.Json.Linq.JObject.Parse(System.Text.Encoding.UTF8.GetString(data))[name] is Newtonsoft.Json.Linq.JObject fields))
            {
                return asset;
            }
            if (asset is ScriptableObject)
            {
                JsonUtility.FromJsonOverwrite(fields.ToString(), asset);
            }
            else if (asset is GameObject go && go.transform.childCount == 0)
            {
                // A placeholder prefab's children: each member a path of child names, made in order, and the type name
                // of the component it carries ("" for none).
                foreach (var child in fields.Properties())
                {
                    var t = go.transform;
                    foreach (var n in child.Name.Split('/'))
                    {
                        var next = t.Find(n);
                        if (next == null) { next = new GameObject(n, true).transform; next.SetParent(t, false); }
                        t = next;
                    }
                    if ((string)child.Value != "") { t.gameObject.AddComponent(World.FindType((string)child.Value, typeof(Component))); }
                }
            }
            return asset;
        }
        /// <summary>
        /// Always true, where Unity tells whether the bundle holds an asset of that name.
        /// </summary>
        public bool Contains(string name) { return true; }
        /// <summary>
        /// The flag is ignored; with true, Unity also destroys the objects loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }
}

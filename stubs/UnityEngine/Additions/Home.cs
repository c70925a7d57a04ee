// Stand-in for the Unity engine: Sprite.textureRect (a placeholder sprite covers its whole blank texture)
// and ScriptableObject, the base of data assets kept in bundles (a blank one is made by the asset stand-in).
namespace UnityEngine
{
    public partial class Sprite
    {
        /// <summary>The sprite's rectangle in its texture: the whole texture for a placeholder.</summary>
        public Rect textureRect { get { return rect; } }
    }

    /// <summary>A data asset: a blank instance when loaded from a bundle or Resources.</summary>
    public partial class ScriptableObject : Object
    {
    }
}

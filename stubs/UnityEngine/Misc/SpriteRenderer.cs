// Stand-in for the Unity engine: renderers. Nothing is drawn; a SpriteRenderer keeps its sprite.
namespace UnityEngine
{
    public partial class Renderer : Component { }

    public sealed partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        internal override string Describe() { return sprite != null ? "sprite=" + sprite.name : null; }
    }
}

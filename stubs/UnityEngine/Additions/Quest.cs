// Stand-in for the Unity engine: ParticleSystem.Emit (art is blank and nothing is drawn, so an emitted
// particle is not kept).
namespace UnityEngine
{
    public sealed partial class ParticleSystem
    {
        public void Emit(int count) { }
    }
}

// Stand-in for the Unity engine: ParticleSystem. No particle is emitted or drawn; a system is playing
// from Play until Stop, and keeps the module values set on it.
namespace UnityEngine
{
    public sealed partial class ParticleSystem : Component
    {
        MinMaxCurve startRotation;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public MainModule main { get { return new MainModule(this); } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var p in Systems(withChildren)) { p.playing = true; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) { p.playing = false; } }
        public void Clear() { }

        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve startRotation { get { return system.startRotation; } set { system.startRotation = value; } }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant) { this.constant = constant; }
            public float constant { get; set; }
        }
    }
}

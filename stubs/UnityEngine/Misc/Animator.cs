// Stand-in for the Unity engine: Animator. No animation plays (and no animation event fires); the
// animator only records the state it was told to play and its parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        [System.NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal string stateName;
        internal float normalizedTime;
        internal bool playing;

        public float speed { get; set; } = 1;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            this.stateName = stateName;
            this.normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime;
            playing = true;
        }

        /// <summary>Unity 5.6: stops the animator where it is.</summary>
        public void Stop() { playing = false; }

        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
    }
}

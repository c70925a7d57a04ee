// Stand-in for the Unity engine's sound: nothing plays. AudioSource.Play writes the clip's name to the log;
// a source counts as playing until its clip's length has passed in game time (always, when looping).
// AudioMixer keeps the values set on it.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public partial class AudioSource : Behaviour
    {
        bool playing;
        bool paused;
        float startedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float time { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool isPlaying
        {
            get { return playing && !paused && clip != null && (loop || Time.time - startedAt < clip.length); }
        }

        public void Play()
        {
            paused = false;
            if (clip == null) { return; }
            playing = true;
            startedAt = Time.time;
            EngineHost.Log("[Sound] Play " + clip.name + (loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) { EngineHost.Log("[Sound] PlayOneShot " + clip.name); }
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause() { paused = true; }

        public void UnPause() { paused = false; }
    }
}

namespace UnityEngine.Audio
{
    public partial class AudioMixer : Object
    {
        [System.NonSerialized] readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }

    public partial class AudioMixerGroup : Object { }
}

// Stand-in for the Unity engine (UnityEngine): not Unity's code; plain behaviour for running the game outside Unity.
namespace UnityEngine
{
    /// <summary>A clip has a length but no samples.</summary>
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    /// <summary>Plays nothing; isPlaying stays true while the clip's length has not run out (game time, while active and enabled).</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public float volume = 1f;
        bool playing, paused;
        float position;

        public float time { get => position; set => position = value; }
        public bool isPlaying => playing && !paused && isActiveAndEnabled;

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            playing = clip != null;
            paused = false;
            position = 0;
        }
        public void Stop() { playing = paused = false; position = 0; }
        public void Pause() => paused = true;

        internal void Advance(float dt)
        {
            if (!playing || paused) return;
            if (clip == null) { playing = false; return; }
            position += dt;
            if (position < clip.length) return;
            if (loop && clip.length > 0) position %= clip.length;
            else Stop();
        }
        internal override void EngineDisabled() => Stop();
        internal override void AfterClone() => Stop();
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer state; TransitionTo only remembers which snapshot is current.</summary>
    public class AudioMixerSnapshot : Object
    {
        public static AudioMixerSnapshot current { get; private set; }
        public AudioMixerSnapshot() { }
        public AudioMixerSnapshot(string name) { this.name = name; }
        public void TransitionTo(float timeToReach) => current = this;
    }
}

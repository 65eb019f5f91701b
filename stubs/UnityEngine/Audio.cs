// Stand-in for the Unity engine (AudioSource), written to run the game headless. No sound is played:
// the source records what the game asks of it.
using System;

namespace UnityEngine
{
    // isPlaying is true from Play() until Stop(); a clip never ends by itself.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;

        [NonSerialized] private bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }
}

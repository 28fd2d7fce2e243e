// Stand-in for UnityEngine (engine): AudioSource and AudioClip. They hold their values; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        float start = -1;

        public bool isPlaying => start >= 0 && clip != null && (loop || Time.time - start < clip.length);

        public void Play() => start = Time.time;
        public void Stop() => start = -1;
        public void PlayOneShot(AudioClip oneShot) { }
    }
}

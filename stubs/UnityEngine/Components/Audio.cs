// Stand-in for Unity's AudioSource and ParticleSystem (silent, nothing drawn: they record play state).
namespace UnityEngine
{
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true, isPlaying;
        public int playCount;
        public void Play() { isPlaying = true; playCount++; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { playCount++; }
        public void Stop() { isPlaying = false; }
    }

    public partial class ParticleSystem : Component
    {
        public float emissionRate = 10;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

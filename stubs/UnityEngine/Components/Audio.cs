// Stand-in for Unity's AudioSource and ParticleSystem (silent, nothing drawn: they record play state).
namespace UnityEngine
{
    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public int playCount;
        public void Play() { playCount++; }
    }

    public partial class ParticleSystem : Component
    {
        public float emissionRate = 10;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

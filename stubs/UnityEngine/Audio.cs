// Stand-in for UnityEngine.AudioSource and AudioClip (the engine's sound): no sound; keeps what scripts set and
// whether it plays.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        // Stand-in only: how many times Play was called.
        public int playCount;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

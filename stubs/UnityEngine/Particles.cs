// Stand-in for UnityEngine.ParticleEmitter (the engine's legacy particles): no particles; keeps what scripts set.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEnergy;
        public float maxEnergy;
        public Vector3 worldVelocity;
        public Vector3 localVelocity;
    }
}

// Stand-in for the Unity engine: ParticleSystem (5.4 shape, with playbackSpeed). No particles are
// made: the system keeps its speed; playing, stopping and stepping it change nothing the code reads.

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float playbackSpeed { get; set; } = 1f;

        public void Play(bool withChildren = true)
        {
        }

        public void Stop(bool withChildren = true)
        {
        }

        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.Random): one seeded generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random sRandom = new System.Random(0);
        static int sSeed;

        public static int seed
        {
            get { return sSeed; }
            set { sSeed = value; sRandom = new System.Random(value); }
        }

        public static float value { get { return (float)sRandom.NextDouble(); } }

        // Both ends included for floats.
        public static float Range(float min, float max) { return min + (max - min) * (float)sRandom.NextDouble(); }

        // The upper end excluded for ints; an empty range gives min.
        public static int Range(int min, int max) { return max > min ? sRandom.Next(min, max) : min; }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * Mathf.PI * 2f, r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }

    }
}

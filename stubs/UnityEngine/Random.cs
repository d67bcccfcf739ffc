// Stand-in for the Unity engine: the Random class, plain math with no engine behind it.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_Rng = new System.Random();

        // 0..1 with both ends reachable.
        public static float value => s_Rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        // max is excluded; an empty range gives min.
        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);

        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}

// Stand-in for Unity's Random (math as Unity defines it).
namespace UnityEngine;
// Backed by System.Random; InitState(seed) makes it repeatable.
public static partial class Random
{
    static System.Random rng = new System.Random();

    public static void InitState(int seed) { rng = new System.Random(seed); }
    // Float range: both ends included, as in Unity.
    public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next(int.MaxValue) / (double)(int.MaxValue - 1));
    // Int range: max excluded; an empty range gives min.
    public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
}

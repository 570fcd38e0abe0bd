// Stand-in for Unity.Mathematics (math.round) and the Unity.Collections namespace, which the game
// only names in a using line.
namespace Unity.Mathematics
{
    public static class math
    {
        public static float round(float x) { return System.MathF.Round(x); }
    }
}

namespace Unity.Collections
{
    public enum Allocator { None, Temp, Persistent }
}

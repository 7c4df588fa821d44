/*
 * Holds a const file name prefix, which is copied into callers at compile time.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball
{
    public static class VolleyballConstants
    {
        public const string DefaultFileNamePrefix = "vbgame";
    }
}

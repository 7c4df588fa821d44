/*
 * Side to pad on; Right is 0, the default value.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Extensions
{
    public enum PadDirection
    {
        Right,
        Left
    }
}

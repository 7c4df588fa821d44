/*
 * Sports supported; used as the input connection key and to filter output connections.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain
{
    public enum SportType
    {
        Basketball,
        Soccer,
        Football,
        Volleyball
    }
}

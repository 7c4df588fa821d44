/*
 * Reliable is 0, so an unset ScoreStatus reads as Reliable.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum ScoreStatus
    {
        Reliable,
        Unreliable
    }
}

/*
 * Tallies the timeouts one team has taken, raising or lowering the count by one per call.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.State;

internal sealed class TeamInfo
{
    public int TimeoutsTaken { get; private set; }

    public void IncreaseTimeouts()
    {
        TimeoutsTaken += 1;
    }

    public void DecreaseTimeouts()
    {
        TimeoutsTaken -= 1;
    }
}

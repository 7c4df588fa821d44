using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;

namespace QuadeTra.LiveStats.Football.Aggregators.PitchState
{
    /// <summary>
    /// The zone of the pitch the ball is in now, for one fixture.
    /// </summary>
    public interface IDangerZoneCalculator
    {
        DangerZone GetDangerZone(string fixtureId);
    }
}

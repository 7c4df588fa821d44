/*
 * Turnover causes such as violations, bad passes and out of bounds. Unknown is the zero default
 * and is distinct from the explicit None and Other members.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Turnovers
{
    public enum TurnoverType
    {
        Unknown,
        BackCourt,
        BackCourtTimeViolation,
        BadPass,
        BallHandling,
        DoubleDribble,
        FiveSeconds,
        FreeThrowLaneViolation,
        JumpBall,
        None,
        Offensive,
        OffensiveGoalTending,
        Other,
        OutOfBounds,
        ShotClock,
        ThreeSeconds,
        Travel,
    }
}

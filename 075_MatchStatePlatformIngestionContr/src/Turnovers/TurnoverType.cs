/*
 * Cause of a turnover; None, Other and Unknown are distinct members. Values are positional, so
 * inserting a member shifts the numbers of those after it.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Turnovers;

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

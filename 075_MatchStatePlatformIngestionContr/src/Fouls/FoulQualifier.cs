/*
 * Extra labels on a foul. FoulAttributes holds them as an array, so several can apply at once.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Fouls;

public enum FoulQualifier
{
    Unknown,
    Double,
    ClassA,
    ClassB,
    Direct,
    Indirect,
    GameDisqualification,
    Fighting,
    Bench,
    Coach,
    CancelledFreeThrows,
    Offensive,
    Shooting,
    NonShooting,
    LooseBall,
    Administrative,
    ContactDeadBall,
    Lifting,
    Delay,
    OneAndOne,
    Category1,
    Category2,
    Flagrant,
    Disruptive,
}

/*
 * Shot technique; Unknown, value zero, is the default. Member values are positional, so inserting
 * a member mid-list shifts later numbers wherever they are stored as integers.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball.Shots;

public enum ShotType
{
    Unknown,
    Dunk,
    Layup,
    Fadeaway,
    TipInDunk,
    TipInLayup,
    JumpShot,
    AlleyOop,
    DrivingLayup,
    HookShot,
    FloatingJumpShot,
    StepbackJumpShot,
    PullupJumpShot,
    TurnaroundJumpShot,
    WrongBasket,
    ReverseLayup,
    EuroStep,
    AlleyOopDunk,
}

/*
 * Lists named zones of the court, numbered 0 to 13 in order; Undefined is 0 and so the default.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum CourtArea
{
    Undefined,
    UnderBasket,
    InThePaint,
    InsideRightWing,
    InsideRight,
    InsideCenter,
    InsideLeft,
    InsideLeftWing,
    OutsideRightWing,
    OutsideRight,
    OutsideCenter,
    OutsideLeft,
    OutsideLeftWing,
    BackCourt
}

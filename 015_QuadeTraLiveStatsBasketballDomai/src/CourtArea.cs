/*
 * Names the court zones a game action can be placed in. Undefined is the zero default for an unset
 * area, and BackCourt is 13.
 */
namespace QuadeTra.LiveStats.Basketball.Domain
{
    public enum CourtArea
    {
        Undefined = 0,
        UnderBasket = 1,
        InThePaint = 2,
        InsideRightWing = 3,
        InsideRight = 4,
        InsideCenter = 5,
        InsideLeft = 6,
        InsideLeftWing = 7,
        OutsideRightWing = 8,
        OutsideRight = 9,
        OutsideCenter = 10,
        OutsideLeft = 11,
        OutsideLeftWing = 12,
        BackCourt = 13
    }
}

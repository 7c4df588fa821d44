namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// Determines approximate position where the shot was fired from.
    /// </summary>
    public enum CourtArea
    {
        /// <summary>
        /// Undefined is zero, so a new value that is never set means no area is known.
        /// </summary>
        Undefined,
        /// <summary>
        /// Areas run from the basket outward, and inside and outside zones mirror each other from
        /// right to left.
        /// </summary>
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
        /// <summary>
        /// BackCourt covers shots taken from beyond half court.
        /// </summary>
        BackCourt
    }
}

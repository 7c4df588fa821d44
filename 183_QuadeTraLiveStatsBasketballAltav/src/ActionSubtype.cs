/*
 * Subtypes for game actions, grouped by region only for reading. Regions do not restart the
 * numbering, so the values run from None = 0 to Other = 46 across all groups. Each member's number
 * depends on every member above it, so inserting one shifts all later values.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum ActionSubtype
    {
        None,
        #region Shot
        /// <summary>
        /// Dunk through Alleyoop are 1 to 6, the same numbers ShotType gives Dunk, Layup, Fadeaway,
        /// TipIn, JumpShot and AlleyOop.
        /// </summary>
        Dunk,
        Layup,
        Fadeaway,
        Tipin,
        Jumpshot,
        Alleyoop,
        #endregion
        #region Turnover
        OffensiveGoalTending,
        BallHandling,
        BadPass,
        OverAndBack,
        BackCourt,
        DoubleDribble,
        OutofBounds,
        Travel,
        ShotClock,
        #endregion
        #region Foul
        Defensive,
        Offensive,
        #endregion
        #region Violation
        Sec3,
        Sec5,
        Sec8,
        Sec24,
        #endregion
        #region ShotOrNonShot
        Shooting,
        NonShooting,
        #endregion
        #region Misconduct
        Technical,
        Unsportsmanlike,
        UnsportsmanlikeShooting,
        Disqualifying,
        DisqualifyingShooting,
        BenchTechnical,
        CoachTechnical,
        CoachDisqualifying,
        #endregion
        #region Period
        StartPeriod,
        #endregion
        #region JumpBall
        Won,
        Lost,
        HeldBall,
        LodgedBall,
        #endregion
        #region Rebound
        ContestedRebound,
        OutOfBoundsRebound,
        OutOfBoundsLooseBall,
        #endregion
        #region Substitution
        /// <summary>
        /// In is 40 and Out is 41 here, while SubstitutionType numbers them 0 and 1, so the two
        /// enums match by name, not by value.
        /// </summary>
        In,
        Out,
        #endregion
        #region Timeout
        Full,
        Short,
        Officials,
        Commercial,
        Other
        #endregion
    }
}

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;

/// <summary>
/// Subtype of a head coach challenge.
/// </summary>
public enum HeadCoachChallengeSubType
{
    /// <summary>
    /// No subtype specified.
    /// </summary>
    None = 0,

    /// <summary>
    /// The Game Clock or Shot Clock is incorrect.
    /// </summary>
    GameOrShotClock,

    /// <summary>
    /// Two Points assignment is incorrect.
    /// </summary>
    TwoPoints,

    /// <summary>
    /// Three Points assignment is incorrect.
    /// </summary>
    ThreePoints,

    /// <summary>
    /// Free Throw Shooter is incorrect.
    /// </summary>
    FreeThrowShooter,

    /// <summary>
    /// Out of bounds call was incorrect.
    /// </summary>
    OutOfBounds,

    /// <summary>
    /// Foul call was incorrect.
    /// </summary>
    Foul,

    /// <summary>
    /// Goaltending or Basket Interference call was incorrect.
    /// </summary>
    GoalTendingOrBasketInterference,

    /// <summary>
    /// Involvement in Act of Violence was not reviewed properly.
    /// </summary>
    InvolvementInActOfViolence,

    /// <summary>
    /// According to the Coaches, the Possession Arrow was indicating the incorrect team.
    /// </summary>
    Possession,

    /// <summary>
    /// Backcourt Violation call was incorrect.
    /// </summary>
    BackcourtViolation
}

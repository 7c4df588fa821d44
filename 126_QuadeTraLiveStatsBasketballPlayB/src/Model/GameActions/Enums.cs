/*
 * Defines the fixed value sets that play-by-play game actions use to classify turnovers, field
 * goal shots, fouls, jump ball situations and timeouts.
 */
namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions
{
    /// <summary>
    /// Every member has an explicit number from 0 to 20, so reordering members keeps each stored
    /// value. The other enums here number their members implicitly from 0 in declaration order.
    /// </summary>
    public enum TurnoverType
    {
        None = 0,
        OffensiveGoalTending = 1,
        BallHandling = 2,
        BadPass = 3,
        OverAndBack = 4,
        BackCourt = 5,
        DoubleDribble = 6,
        OutofBounds = 7,
        Travel = 8,
        ShotClock = 9,
        Defensive = 10,
        Offensive = 11,
        Sec3 = 12, 
        Sec5 = 13, 
        Sec8 = 14, 
        Sec24 = 15,
        Other = 16,
        LostBall = 17,
        Dribbling = 18,
        Sec10BackCourt = 19,
        LaneViolation = 20,
    }
    
    /// <summary>
    /// Values are implicit: None is 0, Dunk is 1 and so on, so inserting a member shifts every
    /// later value.
    /// </summary>
    public enum FieldGoalSubtype
    {
        None,
        Dunk,
        Layup,
        Fadeaway,
        TipIn,
        JumpShot,
        AlleyOop,
        FloatingJumpShot,
        FadeawayJumpShot,
        TurnaroundJumpShot,
        StepBackJumpShot,
        PullUpJumpShot,
        HookShot,
        DrivingLayup,
        WrongBasket,
    }

    public enum FoulType
    {
        None,
        Shooting,
        NonShooting,
        Technical,
        Offensive,
        Unsportsmanlike,
        UnsportsmanlikeShooting,
        Disqualifying,
        DisqualifyingShooting,
        BenchTechnical,
        CoachTechnical,
        CoachDisqualifying,
        ClassATechnical,
        ClassACoachTechnical,
        ClassABenchTechnical,
        ClassBTechnical,
        ClassBCoachTechnical,
        ClassBBenchTechnical,
        AdministrativeTechnical,
        DoubleTechnical,
        DoubleCoachTechnical,
        DoubleBenchTechnical,
        Flagrant2Technical,
        ContactDeadBallTechnical,
        IndirectCoachTechnical,
        DirectCoachTechnical,
        PlayerTechnical,
        Personal,
        LooseBall,
        Flagrant1,
        Flagrant2,
        DoublePersonal,
        TechnicalLifting
    }
    
    /// <summary>
    /// There is no None member, so default(JumpballSituationType) is HeldBall.
    /// </summary>
    public enum JumpballSituationType
    {
        HeldBall,
        LodgedBall,
        ContestedRebound,
        OutOfBoundsRebound,
        OutOfBoundsLooseBall,
        BlockTieUp
    }

    /// <summary>
    /// Also has no None member, so default(TimeoutType) is Full.
    /// </summary>
    public enum TimeoutType
    {
        Full,
        Short,
        Officials,
        Commercial
    }
}

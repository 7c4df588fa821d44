namespace QuadeTra.LiveStats.Basketball.Domain
{
    /// <summary>
    /// Stored values are numeric and serialized, so existing numbers must not change.
    /// </summary>
    public enum ActionSubtype
    {
        None = 0,
        Dunk = 1,
        Layup = 2,
        Fadeaway = 3,
        Tipin = 4,
        Jumpshot = 5,
        Alleyoop = 6,
        OffensiveGoalTending = 7,
        BallHandling = 8,
        BadPass = 9,
        OverAndBack = 10,
        BackCourt = 11,
        DoubleDribble = 12,
        OutofBounds = 13,
        Travel = 14,
        ShotClock = 15,
        Defensive = 16,
        Offensive = 17,
        Sec3 = 18,
        Sec5 = 19,
        Sec8 = 20,
        Sec24 = 21,
        Shooting = 22,
        NonShooting = 23,
        Technical = 24,
        Unsportsmanlike = 25,
        UnsportsmanlikeShooting = 26,
        Disqualifying = 27,
        DisqualifyingShooting = 28,
        BenchTechnical = 29,
        CoachTechnical = 30,
        CoachDisqualifying = 31,
        StartPeriod = 32,
        Won = 33,
        Lost = 34,
        HeldBall = 35,
        LodgedBall = 36,
        ContestedRebound = 37,
        OutOfBoundsRebound = 38,  // The ball was rebounded off the hands of an official located off the court in bounds/on bounds-line (signalled by a legal interruption).
        OutOfBoundsLooseBall = 39, // The ball was The ball was retrieved by an official located off the court in bounds/on bounds-line (signalled by an illegal interruption).
        In = 40,
        Out = 41,
        Full = 42,
        Short = 43,
        Officials = 44,
        Commercial = 45,
        Other = 46,
        LostBall = 47,
        Sec10BackCourt = 48,
        LaneViolation = 49,
        /// <summary>
        /// These members have implicit values that continue from 49, so Dribbling is 50; inserting
        /// a member above shifts every value after it.
        /// </summary>
        Dribbling,
        PlayerOutOfBounds,
        JumpBall,
        Personal,
        LooseBall,
        DoublePersonal,
        Flagrant1,
        Flagrant2,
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
        /// <summary>
        /// A new member must be appended here to keep the implicit values stable.
        /// </summary>
        BlockTieUp
    }
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Gives information about the kind of action message depending on the different values of the ActionType enum.
    /// </summary>
    [DataContract]
    public enum ActionSubType
    {
        /// <summary>
        /// Default member with an empty wire value. Subtypes are shared across every ActionType, so
        /// this is the only value that is valid for any action type.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// The jumpball subtype should only be used when the jumpball action is associated with the beginning of the contest.
        /// </summary>
        [EnumMember(Value = "start")]
        Start,

        /// <summary>
        /// One enum covers the subtypes of all action types, so the same member can carry different
        /// meanings depending on the ActionType it is paired with.
        /// </summary>
        [EnumMember(Value = "end")]
        End,

        /// <summary>
        /// The shot subtypes from here down to WrongBasket describe field-goal attempts and only
        /// make sense on 2pt or 3pt actions.
        /// </summary>
        [EnumMember(Value = "dunk")]
        Dunk,

        [EnumMember(Value = "layup")]
        Layup,

        [EnumMember(Value = "fadeaway")]
        FadeAway,

        [EnumMember(Value = "tipin")]
        TipIn,

        [EnumMember(Value = "jumpshot")]
        JumpShot,

        /// <summary>
        /// A play in which a player throws the ball near the basket to a teammate who catches the ball and scores before coming down.
        /// </summary>
        [EnumMember(Value = "alleyoop")]
        AlleyOop,

        [EnumMember(Value = "drivinglayup")]
        DrivingLayup,

        /// <summary>
        /// A hook shot or hook, originally called a hook and ladder.
        /// </summary>
        [EnumMember(Value = "hookshot")]
        HookShot,

        [EnumMember(Value = "floatingjumpshot")]
        FloatingJumpShot,

        [EnumMember(Value = "stepbackjumpshot")]
        StepBackJumpShot,

        [EnumMember(Value = "pullupjumpshot")]
        PullUpJumpShot,

        [EnumMember(Value = "turnaroundjumpshot")]
        TurnaroundJumpShot,

        [EnumMember(Value = "wrongbasket")]
        WrongBasket,

        /// <summary>
        /// The player will shoot one free throw and if he makes it, possession will end.
        /// </summary>
        [EnumMember(Value = "1of1")]
        FirstOfOne,

        /// <summary>
        /// The player will shoot a pair of free throw and possession will end.
        /// When a missed shot is followed by an event with a 1 of 2 qualifier, events for subsequent attempts should be ignored.
        /// If the player has been awarded 3 free throws and they miss the second event should be updated with a 1 of 2 subtype.
        /// </summary>
        [EnumMember(Value = "1of2")]
        FirstOfTwo,

        /// <summary>
        /// First shot in a series of three free throws.
        /// </summary>
        [EnumMember(Value = "1of3")]
        FirstOfThree,

        /// <summary>
        /// Second shot in a series of two free throws.
        /// </summary>
        [EnumMember(Value = "2of2")]
        SecondOfTwo,

        /// <summary>
        /// Second shot in a series of three free throws.
        /// </summary>
        [EnumMember(Value = "2of3")]
        SecondOfThree,

        /// <summary>
        /// Last shot for a player exceeding one or two or more free throws.
        /// </summary>
        [EnumMember(Value = "3of3")]
        ThirdOfThree,

        /// <summary>
        /// An event is used to identify the start of a period has occurred but the period will not end until additional time has elapsed.
        /// When the required time has elapsed the statistican (or tool) is expected to add a message indicating the end of the period and 
        /// information regarding the status of hte contest.
        /// </summary>
        [EnumMember(Value = "startperiod")]
        StartPeriod,

        /// <summary>
        /// A team’s next possession when the official is unable to clearly identify the team that gained possession. 
        /// Must be encoded as a possession change.
        /// </summary>
        [EnumMember(Value = "unclearposs")]
        UnclearPossession,

        /// <summary>
        /// Ball remains motionless between two “battling” players for five seconds, with no team gaining possession.
        /// </summary>
        [EnumMember(Value = "lodgedball")]
        LodgedBall,

        /// <summary>
        /// After stoppage in play, the ball remains inbounds with no one obtaining possession.
        /// </summary>
        [EnumMember(Value = "heldball")]
        HeldBall,

        /// <summary>
        /// An impossible-to-put-in-the-basket, ball control by defense called as a violation.
        /// </summary>
        [EnumMember(Value = "blocktieup")]
        BlockTieUp,

        /// <summary>
        /// After a ball goes out of bounds, the defensive team gets possession.
        /// </summary>
        [EnumMember(Value = "outofboundsrebound")]
        OutOfBoundsRebound,

        /// <summary>
        /// A player crosses the lane line before the free throw and there is a shot in the air before he exits the lane, against them.
        /// </summary>
        [EnumMember(Value = "doubleviolation")]
        DoubleViolation,

        /// <summary>
        /// The result of an alternating possession arrow when the ball goes out of bounds.
        /// </summary>
        [EnumMember(Value = "won")]
        Won,

        /// <summary>
        /// The result of an alternating possession arrow when the ball goes out of bounds.
        /// </summary>
        [EnumMember(Value = "lost")]
        Lost,

        /// <summary>
        /// A defensive timeout is one called by the team that does not have possession at the time of the interruption.
        /// </summary>
        [EnumMember(Value = "defensive")]
        Defensive,

        /// <summary>
        /// An offensive timeout is one called by the team that has possession at the time of the stoppage.
        /// </summary>
        [EnumMember(Value = "offensive")]
        Offensive,

        /// <summary>
        /// A personal foul is one with contact.
        /// </summary>
        [EnumMember(Value = "personal")]
        Personal,

        /// <summary>
        /// A player is charged with a technical foul, without goaltending.
        /// </summary>
        [EnumMember(Value = "technical")]
        Technical,

        /// <summary>
        /// An unsportsmanlike foul is whistled when the official’s mechanics call it, and it allows them to award free throws and get back down the court.
        /// </summary>
        [EnumMember(Value = "unsportsmanlike")]
        Unsportsmanlike,

        /// <summary>
        /// A disqualifying foul is one that by rule carries this designation, such as a fighting foul.
        /// </summary>
        [EnumMember(Value = "disqualifying")]
        Disqualifying,

        /// <summary>
        /// For non-player class B or technical fouls.
        /// </summary>
        [EnumMember(Value = "benchTechnical")]
        BenchTechnical,

        /// <summary>
        /// For coach class B or technical fouls.
        /// </summary>
        [EnumMember(Value = "coachTechnical")]
        CoachTechnical,

        /// <summary>
        /// For coach disqualifying fouls.
        /// </summary>
        [EnumMember(Value = "coachDisqualifying")]
        CoachDisqualifying,

        /// <summary>
        /// For adminstrative fouls that warrant a technical calls e.g. club representative fouls.
        /// </summary>
        [EnumMember(Value = "adminTechnical")]
        AdministrativeTechnical,

        /// <summary>
        /// The full version of an official's name should be used to identify them as the source of a communication.
        /// </summary>
        [EnumMember(Value = "full")]
        Full,

        /// <summary>
        /// The short version of an official's name should be used to identify them as the source of a communication.
        /// </summary>
        [EnumMember(Value = "short")]
        Short,

        /// <summary>
        /// Officials can replace the clock with TV commercials throughout a contest.
        /// When an official intentionally excludes commercials or outside influences in the contest an event should be encoded.
        /// </summary>
        [EnumMember(Value = "officials")]
        Officials,

        /// <summary>
        /// A commercial timeout is one called by the game official(s) in anticipation of a commercial break.
        /// </summary>
        [EnumMember(Value = "commercial")]
        Commercial,

        /// <summary>
        /// For team or individual defensive violations.
        /// </summary>
        [EnumMember(Value = "offensivegoaltending")]
        OffensiveGoalTending,

        /// <summary>
        /// For team or individual defensive violations.
        /// </summary>
        [EnumMember(Value = "laneviolation")]
        LaneViolation,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "ballhandling")]
        BallHandling,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "dribbling")]
        Dribbling,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "badpass")]
        BadPass,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "lostball")]
        LostBall,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "overandback")]
        OverAndBack,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "backcourt")]
        BackCourt,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "doubledribble")]
        DoubleDribble,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "outofbounds")]
        OutOfBounds,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "travel")]
        Travel,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "shotclock")]
        ShotClock,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "3sec")]
        ThreeSecond,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "5sec")]
        FiveSecond,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "8sec")]
        EightSecond,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "10sec")]
        Sec10BackCourt,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "24sec")]
        TwentyFourSecond,

        /// <summary>
        /// For team or individual offensive violations.
        /// </summary>
        [EnumMember(Value = "other")]
        Other,

        /// <summary>
        /// Used for swapping players in or out.
        /// </summary>
        [EnumMember(Value = "in")]
        In,

        /// <summary>
        /// Used for swapping players in or out.
        /// </summary>
        [EnumMember(Value = "out")]
        Out,

        /// <summary>
        /// Used for informing of stop or resume timings.
        /// </summary>
        [EnumMember(Value = "delayed")]
        Delayed,

        /// <summary>
        /// Used for informing of stop or resume timings.
        /// </summary>
        [EnumMember(Value = "loaded")]
        Loaded,

        /// <summary>
        /// Used for informing of stop or resume timings.
        /// </summary>
        [EnumMember(Value = "ready")]
        Ready,

        /// <summary>
        /// The members from here to Adjustment mirror match and period status words in lowercase.
        /// The uppercase equivalents live in MatchStatus and PeriodStatus, and the two sets must
        /// not be mixed up when mapping.
        /// </summary>
        [EnumMember(Value = "inprogress")]
        InProgress,

        [EnumMember(Value = "periodbreak")]
        PeriodBreak,

        [EnumMember(Value = "interrupted")]
        Interrupted,

        [EnumMember(Value = "cancelled")]
        Cancelled,

        [EnumMember(Value = "rescheduled")]
        Rescheduled,

        [EnumMember(Value = "finished")]
        Finished,

        [EnumMember(Value = "protested")]
        Protested,

        [EnumMember(Value = "complete")]
        Complete,

        [EnumMember(Value = "pending")]
        Pending,

        [EnumMember(Value = "started")]
        Started,

        [EnumMember(Value = "ended")]
        Ended,

        /// <summary>
        /// The wire value "confirmed" is also used by ActionQualifier.Confirmed. Each enum resolves
        /// it only within its own type.
        /// </summary>
        [EnumMember(Value = "confirmed")]
        Confirmed,

        [EnumMember(Value = "adjustment")]
        Adjustment,

        /// <summary>
        /// For indicating that the time clock has become unreliable. 
        /// While it is unreliable there will be no possession, time or score associated with messages.
        /// </summary>
        [EnumMember(Value = "unreliable")]
        Unreliable,

        /// <summary>
        /// For indicating that the time clock has become reliable again.
        /// </summary>
        [EnumMember(Value = "reliable")]
        Reliable,

        /// <summary>
        /// For indicating a loss of control (on poor surfaces).
        /// </summary>
        [EnumMember(Value = "stop")]
        Stop,

        /// <summary>
        /// For collision or indirect collision that may not be deliberate.
        /// </summary>
        [EnumMember(Value = "intentional")]
        Intentional,
    }
}

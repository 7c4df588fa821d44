/*
 * Subtype codes that further classify an action. The enum mixes shot kinds, free-throw sequences,
 * foul and violation kinds, timeout and substitution kinds, and lowercase status words, each
 * mapped to its wire text through EnumMember. Several Values begin with digits or use camelCase,
 * so member names and wire strings differ in spelling. Members are numbered sequentially from 0 in
 * declaration order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum ActionSubType
    {
        /// <summary>
        /// Member 0, so an unassigned subtype reads as Unspecified.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "start")]
        Start,
        [EnumMember(Value = "end")]
        End,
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
        [EnumMember(Value = "alleyoop")]
        AlleyOop,
        /// <summary>
        /// The "XofY" Values begin with a digit, so the members spell the numbers out. For example,
        /// "2of3" maps to TwoOfThree.
        /// </summary>
        [EnumMember(Value = "1of1")]
        OneOfOne,
        [EnumMember(Value = "1of2")]
        OneOfTwo,
        [EnumMember(Value = "1of3")]
        OneOfThree,
        [EnumMember(Value = "2of2")]
        TwoOfTwo,
        [EnumMember(Value = "2of3")]
        TwoOfThree,
        [EnumMember(Value = "3of3")]
        ThreeOfThree,
        [EnumMember(Value = "startperiod")]
        StartPeriod,
        [EnumMember(Value = "unclearpass")]
        UnclearPass,
        [EnumMember(Value = "lodgedball")]
        LodgedBall,
        [EnumMember(Value = "heldball")]
        HeldBall,
        [EnumMember(Value = "doubleviolation")]
        DoubleViolation,
        [EnumMember(Value = "won")]
        Won,
        [EnumMember(Value = "lost")]
        Lost,
        [EnumMember(Value = "defensive")]
        Defensive,
        [EnumMember(Value = "offensive")]
        Offensive,
        [EnumMember(Value = "personal")]
        Personal,
        [EnumMember(Value = "technical")]
        Technical,
        [EnumMember(Value = "unsportsmanlike")]
        Unsportsmanlike,
        [EnumMember(Value = "disqualifying")]
        Disualifying,
        /// <summary>
        /// The Values in this block and in the technical-foul block further down are camelCase,
        /// unlike most of the enum. They must be written exactly as shown because the Value is the
        /// serialized text.
        /// </summary>
        [EnumMember(Value = "benchTechnical")]
        BenchTechnical,
        [EnumMember(Value = "coachTechnical")]
        CoachTechnical,
        [EnumMember(Value = "coachDisqualifying")]
        CoachDisqualifying,
        [EnumMember(Value = "full")]
        Full,
        [EnumMember(Value = "short")]
        Short,
        [EnumMember(Value = "officials")]
        Officials,
        [EnumMember(Value = "commercial")]
        Commercial,
        [EnumMember(Value = "offensivegoaltending")]
        OffensiveGoalTending,
        [EnumMember(Value = "ballhandling")]
        BallHandling,
        [EnumMember(Value = "badpass")]
        BadPass,
        [EnumMember(Value = "overandback")]
        OverAndBack,
        [EnumMember(Value = "backcourt")]
        BackCourt,
        [EnumMember(Value = "doubledribble")]
        DoubleDribble,
        [EnumMember(Value = "outofbounds")]
        OutOfBounds,
        [EnumMember(Value = "travel")]
        Travel,
        [EnumMember(Value = "shotclock")]
        ShotClock,
        /// <summary>
        /// Again a digit-first Value with a spelled-out member name. For example, "24sec" maps to
        /// TwentyFourSecond.
        /// </summary>
        [EnumMember(Value = "3sec")]
        ThreeSecond,
        [EnumMember(Value = "5sec")]
        FiveSecond,
        [EnumMember(Value = "8sec")]
        EightSecond,
        [EnumMember(Value = "24sec")]
        TwentyFourSecond,
        [EnumMember(Value = "other")]
        Other,
        [EnumMember(Value = "in")]
        In,
        [EnumMember(Value = "out")]
        Out,
        [EnumMember(Value = "lostball")]
        LostBall,
        [EnumMember(Value = "dribbling")]
        Dribbling,
        /// <summary>
        /// This Value follows the digit-first seconds pattern of the members above, but the member
        /// name puts the number after a prefix. Lookups by text still have to use the Value, not
        /// the name.
        /// </summary>
        [EnumMember(Value = "10sec")]
        Sec10BackCourt,
        [EnumMember(Value = "laneviolation")]
        LaneViolation,
        [EnumMember(Value = "classATechnical")]
        ClassATechnical,
        [EnumMember(Value = "classBTechnical")]
        ClassBTechnical,
        [EnumMember(Value = "administrativeTechnical")]
        AdministrativeTechnical,
        [EnumMember(Value = "doubleTechnical")]
        DoubleTechnical,
        [EnumMember(Value = "flagrant2Technical")]
        Flagrant2Technical,
        [EnumMember(Value = "contactDeadBallTechnical")]
        ContactDeadBallTechnical,
        [EnumMember(Value = "indirectTechnical")]
        IndirectCoachTechnical,
        [EnumMember(Value = "directTechnical")]
        DirectCoachTechnical,
        [EnumMember(Value = "playerTechnical")]
        PlayerTechnical,
        /// <summary>
        /// From here on, the Values are lowercase status words. MatchStatus and PeriodStatus write
        /// the same words in uppercase, so the wire text of one enum does not equal that of the
        /// other.
        /// </summary>
        [EnumMember(Value = "delayed")]
        Delayed,
        [EnumMember(Value = "loaded")]
        Loaded,
        [EnumMember(Value = "ready")]
        Ready,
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
        /// "confirmed" is also the Value of ActionQualifier.Confirmed. Uniqueness is only required
        /// inside one enum.
        /// </summary>
        [EnumMember(Value = "confirmed")]
        Confirmed,
        [EnumMember(Value = "adjustment")]
        Adjustment,
        [EnumMember(Value = "unreliable")]
        Unreliable,
        [EnumMember(Value = "reliable")]
        Reliable,
        /// <summary>
        /// This is the last member. Adding new members after it keeps every existing underlying
        /// number, while inserting one earlier shifts all later numbers by one.
        /// </summary>
        [EnumMember(Value = "stop")]
        Stop
    }
}

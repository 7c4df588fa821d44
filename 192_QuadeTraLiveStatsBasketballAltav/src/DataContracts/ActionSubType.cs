/*
 * Names the subtype strings that qualify an action in the feed, mapped for data-contract
 * serialization by their EnumMember values rather than by member names. Unspecified is member
 * zero, so an unassigned field holds it. One type covers values as unlike as dunk, 1of2,
 * inprogress and unreliable. Members carry implicit integer values, so inserting one mid-list
 * renumbers all that follow; serialization by value string is unaffected, but any stored or
 * compared integers would shift.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum ActionSubType
    {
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
        /// ToString() yields the member name, such as OneOfTwo, never the wire string 1of2, so text
        /// sent back to the feed must come from the serializer.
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
        /// These three wire strings are camel case, unlike the rest; matching is by exact text, so
        /// benchtechnical would not read into BenchTechnical.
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

        /// <summary>
        /// backcourt is also an ActionArea value; each enum reads the text independently, by the
        /// type of the receiving member.
        /// </summary>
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
        /// 3sec maps to ThreeSecond and 24sec to TwentyFourSecond; the numeric prefix lives only in
        /// the wire string.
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

        /// <summary>
        /// Several of these lowercase status strings have uppercase counterparts in MatchStatus,
        /// such as inprogress here against INPROGRESS there; the two types do not share values.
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

        /// <summary>
        /// pending, started, ended and confirmed likewise appear uppercase in PeriodStatus, and
        /// confirmed also appears in ActionQualifier as a separate type.
        /// </summary>
        [EnumMember(Value = "pending")]
        Pending,

        [EnumMember(Value = "started")]
        Started,

        [EnumMember(Value = "ended")]
        Ended,

        [EnumMember(Value = "confirmed")]
        Confirmed,

        /*
         * used for a capturestatus subtype indicating that
         * time has been adjusted
         */
        [EnumMember(Value = "adjustment")]
        Adjustment,

        /*
        * used for a capturestatus subtype indicating that
        * statistics capturing is unreliable
        */
        [EnumMember(Value = "unreliable")]
        Unreliable,

        [EnumMember(Value = "reliable")]
        Reliable,

        [EnumMember(Value = "stop")]
        Stop,

    }
}

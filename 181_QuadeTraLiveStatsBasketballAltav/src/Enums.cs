/*
 * Fixed vocabularies for the basketball live-stats contracts: action subtypes, flags on game
 * actions, delay and interruption reasons, court areas, officials, teams and other small choice
 * sets. For each [DataContract] enum, the EnumMember Value is the text a data-contract serializer
 * writes and reads, not the C# member name. Renaming a member therefore leaves the wire form
 * alone, while editing a Value string changes it. The explicit numbers matter separately wherever
 * a value is cast to or from int. Every enum here has a zero member, and that member is what any
 * field left unassigned holds.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts
{
    /// <summary>
    /// Blank lines split one flat list: Dunk to Alleyoop (1–6), OffensiveGoalTending to ShotClock
    /// (7–15), Defensive to CoachDisqualifying (16–31), StartPeriod (32), Won to HeldBall (33–35),
    /// LodgedBall to OutOfBoundsLooseBall (36–39), In and Out, Full and Short, Officials and
    /// Commercial, then Other. Properties typed with this enum, such as FoulType and Reason in the
    /// event contracts, accept any member, so the type alone does not keep a value inside one
    /// group.
    /// </summary>
    [DataContract]
    public enum ActionSubtypeDto
    {
        [EnumMember(Value = "none")]        None      = 0,

        [EnumMember(Value = "dunk")]        Dunk      = 1,
        [EnumMember(Value = "layup")]       Layup     = 2,
        [EnumMember(Value = "fadeaway")]    Fadeaway  = 3,
        /// <summary>
        /// These texts are all lower case ('tipin', 'jumpshot', 'alleyoop'), while ShotTypeDto
        /// writes the same shots as 'tipIn', 'jumpShot' and 'alleyOop', so text produced for one
        /// enum should not be assumed to parse as the other.
        /// </summary>
        [EnumMember(Value = "tipin")]       Tipin     = 4,
        [EnumMember(Value = "jumpshot")]    Jumpshot  = 5,
        [EnumMember(Value = "alleyoop")]    Alleyoop  = 6,

        /// <summary>
        /// Numbers 0–6 line up with ShotTypeDto, but from 7 on they diverge: casting
        /// ShotTypeDto.FloatingJumpShot (7) to this enum gives OffensiveGoalTending, and
        /// ShotTypeDto.DrivingLayup (13) gives OutofBounds, so convert between the two by member
        /// rather than by number.
        /// </summary>
        [EnumMember(Value = "offensiveGoalTending")]    OffensiveGoalTending = 7,
        [EnumMember(Value = "ballHandling")]            BallHandling         = 8,
        [EnumMember(Value = "badPass")]                 BadPass              = 9,
        [EnumMember(Value = "overAndBack")]             OverAndBack          = 10,
        [EnumMember(Value = "backCourt")]               BackCourt            = 11,
        [EnumMember(Value = "doubleDribble")]           DoubleDribble        = 12,
        [EnumMember(Value = "outofBounds")]             OutofBounds          = 13,
        [EnumMember(Value = "travel")]                  Travel               = 14,
        [EnumMember(Value = "shotClock")]               ShotClock            = 15,

        [EnumMember(Value = "defensive")]               Defensive            = 16,
        [EnumMember(Value = "offensive")]               Offensive            = 17,
        [EnumMember(Value = "sec3")]                    Sec3                 = 18,
        [EnumMember(Value = "sec5")]                    Sec5                 = 19,
        [EnumMember(Value = "sec8")]                    Sec8                 = 20,
        [EnumMember(Value = "sec24")]                   Sec24                = 21,
        [EnumMember(Value = "shooting")]                Shooting             = 22,
        [EnumMember(Value = "nonShooting")]             NonShooting          = 23,
        [EnumMember(Value = "technical")]               Technical            = 24,
        [EnumMember(Value = "unsportsmanlike")]         Unsportsmanlike      = 25,
        [EnumMember(Value = "unsportsmanlikeShooting")] UnsportsmanlikeShooting = 26,
        [EnumMember(Value = "disqualifying")]           Disqualifying        = 27,
        [EnumMember(Value = "disqualifyingShooting")]   DisqualifyingShooting = 28,
        [EnumMember(Value = "benchTechnical")]          BenchTechnical       = 29,
        [EnumMember(Value = "coachTechnical")]          CoachTechnical       = 30,
        [EnumMember(Value = "coachDisqualifying")]      CoachDisqualifying   = 31,

        [EnumMember(Value = "startPeriod")]             StartPeriod          = 32,

        [EnumMember(Value = "won")]                     Won                  = 33,
        [EnumMember(Value = "lost")]                    Lost                 = 34,
        [EnumMember(Value = "heldBall")]                HeldBall             = 35,

        [EnumMember(Value = "lodgedBall")]              LodgedBall           = 36,
        [EnumMember(Value = "contestedRebound")]        ContestedRebound     = 37,
        [EnumMember(Value = "outOfBoundsRebound")]      OutOfBoundsRebound   = 38,
        [EnumMember(Value = "outOfBoundsLooseBall")]    OutOfBoundsLooseBall = 39,

        /// <summary>
        /// In and Out share the texts 'in' and 'out' with SubstitutionTypeDto but are numbered 40
        /// and 41 here against 0 and 1 there, so an int cast between the two enums loses the
        /// meaning.
        /// </summary>
        [EnumMember(Value = "in")]                      In                   = 40,
        [EnumMember(Value = "out")]                     Out                  = 41,

        [EnumMember(Value = "full")]                    Full                 = 42,
        [EnumMember(Value = "short")]                   Short                = 43,

        [EnumMember(Value = "officials")]               Officials            = 44,
        [EnumMember(Value = "commercial")]              Commercial           = 45,

        [EnumMember(Value = "other")]                   Other                = 46,
    }

    /// <summary>
    /// Flags listed per action in GameActionFlagsDto.Flags. User is 0, so a flag value never
    /// assigned reads as User rather than as any of PlayerNotOnCourt through
    /// InvalidBallPossessionForGivenAction.
    /// </summary>
    [DataContract]
    public enum GameActionFlagDto
    {
        [EnumMember(Value = "user")]                                User = 0,
        [EnumMember(Value = "playerNotOnCourt")]                    PlayerNotOnCourt = 1,
        [EnumMember(Value = "missingRebound")]                      MissingRebound = 2,
        [EnumMember(Value = "invalidFreeThrowTeam")]                InvalidFreeThrowTeam = 3,
        [EnumMember(Value = "freeThrowNotLinkedToFoul")]            FreeThrowNotLinkedToFoul = 4,
        [EnumMember(Value = "playerAlreadyOnCourt")]                PlayerAlreadyOnCourt = 5,
        [EnumMember(Value = "registeredAheadGameClock")]            RegisteredAheadGameClock = 6,
        [EnumMember(Value = "invalidBallPossessionForGivenAction")]	InvalidBallPossessionForGivenAction = 7,
    }

    [DataContract]
    public enum MatchInterruptionReasonDto
    {
        [EnumMember(Value = "unspecified")] Unspecified = 0,
        [EnumMember(Value = "equipment")]   Equipment = 1,
        [EnumMember(Value = "venue")]       Venue = 2,
        [EnumMember(Value = "weather")]     Weather = 3,
        [EnumMember(Value = "spectator")]   Spectator = 4,
        [EnumMember(Value = "medical")]     Medical = 5,
    }

    [DataContract]
    public enum MatchStartDelayReasonDto
    {
        [EnumMember(Value = "unspecified")]   Unspecified = 0,
        [EnumMember(Value = "previousGame")]  PreviousGame = 1,
        [EnumMember(Value = "teamLate")]      TeamLate = 2,
        [EnumMember(Value = "early")]         Early = 3,
    }

    /// <summary>
    /// Numbers run Undefined (0), UnderBasket (1), InThePaint (2), the inside band from right wing
    /// to left wing (3–7), the outside band in the same order (8–12) and BackCourt (13); code
    /// testing a range such as 3–7 relies on this order staying as it is.
    /// </summary>
    [DataContract]
    public enum CourtAreaDto
    {
        [EnumMember(Value = "undefined")]       Undefined = 0,
        [EnumMember(Value = "underBasket")]     UnderBasket = 1,
        [EnumMember(Value = "inThePaint")]      InThePaint = 2,
        [EnumMember(Value = "insideRightWing")] InsideRightWing = 3,
        [EnumMember(Value = "insideRight")]     InsideRight = 4,
        [EnumMember(Value = "insideCenter")]    InsideCenter = 5,
        [EnumMember(Value = "insideLeft")]      InsideLeft = 6,
        [EnumMember(Value = "insideLeftWing")]  InsideLeftWing = 7,
        [EnumMember(Value = "outsideRightWing")] OutsideRightWing = 8,
        [EnumMember(Value = "outsideRight")]     OutsideRight = 9,
        [EnumMember(Value = "outsideCenter")]    OutsideCenter = 10,
        [EnumMember(Value = "outsideLeft")]      OutsideLeft = 11,
        [EnumMember(Value = "outsideLeftWing")]  OutsideLeftWing = 12,
        [EnumMember(Value = "backCourt")]        BackCourt = 13,
    }

    /// <summary>
    /// Unlike its neighbours this enum has no [DataContract] or EnumMember attributes, so a
    /// data-contract serializer writes the member names themselves and renaming a member changes
    /// what is sent.
    /// </summary>
    public enum MatchStateDto
    {
        NotStarted = 0,
        PreGame = 1,
        InGame = 2,
        Cancelled = 3,
        Finished = 4,
        Completed = 5,
    }

    [DataContract]
    public enum NamesFormat
    {
        [EnumMember(Value = "local")]
        Local = 0,
        [EnumMember(Value = "international")]
        International = 1,
    }

    [DataContract]
    public enum OfficialTypeDto
    {
        [EnumMember(Value = "referee")]       Referee = 0,
        [EnumMember(Value = "umpire")]        Umpire = 1,
        [EnumMember(Value = "commissioner")]  Commissioner = 2,
        [EnumMember(Value = "scorekeeper")]   Scorekeeper = 3,
        [EnumMember(Value = "asstScorekeeper")] AsstScorekeeper = 4,
        [EnumMember(Value = "timekeeper")]    Timekeeper = 5,
        [EnumMember(Value = "operator24")]    Operator24 = 6,
    }

    /// <summary>
    /// Reliable is 0, so a status that was never set reads as Reliable.
    /// </summary>
    [DataContract]
    public enum ScoreStatusDto
    {
        [EnumMember(Value = "reliable")]      Reliable = 0,
        [EnumMember(Value = "unreliable")]    Unreliable = 1,
    }

    /// <summary>
    /// The numbers are positions, not points: (int)Three is 1 and (int)Two is 0, so a points total
    /// must map each member to 2 or 3 explicitly rather than cast it.
    /// </summary>
    [DataContract]
    public enum ScoringPointsDto
    {
        [EnumMember(Value = "two")]           Two = 0,
        [EnumMember(Value = "three")]         Three = 1,
    }

    [DataContract]
    public enum ShotTypeDto
    {
        [EnumMember(Value = "none")]          None = 0,
        [EnumMember(Value = "dunk")]          Dunk = 1,
        [EnumMember(Value = "layup")]         Layup = 2,
        [EnumMember(Value = "fadeaway")]      Fadeaway = 3,
        [EnumMember(Value = "tipIn")]         TipIn = 4,
        [EnumMember(Value = "jumpShot")]      JumpShot = 5,
        [EnumMember(Value = "alleyOop")]      AlleyOop = 6,
        [EnumMember(Value = "floatingJumpShot")] FloatingJumpShot = 7,
        [EnumMember(Value = "fadeawayJumpShot")] FadeawayJumpShot = 8,
        [EnumMember(Value = "turnaroundJumpShot")] TurnaroundJumpShot = 9,
        [EnumMember(Value = "stepBackJumpShot")] StepBackJumpShot = 10,
        [EnumMember(Value = "pullUpJumpShot")]   PullUpJumpShot = 11,
        [EnumMember(Value = "hookShot")]      HookShot = 12,
        [EnumMember(Value = "drivingLayup")]  DrivingLayup = 13,
    }

    [DataContract]
    public enum SubstitutionTypeDto
    {
        [EnumMember(Value = "in")]            In = 0,
        [EnumMember(Value = "out")]           Out = 1,
    }

    /// <summary>
    /// Team1 and Team2 are numbered 1 and 2, and Unspecified takes 0 so an unset team field is
    /// never mistaken for either team.
    /// </summary>
    [DataContract]
    public enum TeamIdDto
    {
        [EnumMember(Value = "unspecified")]   Unspecified = 0,
        [EnumMember(Value = "team1")]         Team1 = 1,
        [EnumMember(Value = "team2")]         Team2 = 2,
    }

    [DataContract]
    public enum TeamMemberTypeDto
    {
        [EnumMember(Value = "coach")]         Coach = 0,
        [EnumMember(Value = "assistantCoach")] AssistantCoach = 1,
    }

    [DataContract]
    public enum TimeoutCountingStyleDto
    {
        [EnumMember(Value = "half")]          Half = 0,
        [EnumMember(Value = "period")]        Period = 1,
    }
}

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
    /// <summary>
    /// These three enums live in the Events sub-namespace, so code in the parent namespace needs a
    /// separate using to reach them.
    /// </summary>
    [DataContract]
    public enum LocationDto
    {
        [EnumMember(Value = "undefined")]     Undefined = 0,
        [EnumMember(Value = "left")]          Left = 1,
        [EnumMember(Value = "right")]         Right = 2,
    }

    [DataContract]
    public enum RelativeOrderDto
    {
        [EnumMember(Value = "before")]        Before = 0,
        [EnumMember(Value = "after")]         After = 1,
    }

    [DataContract]
    public enum StatisticianRoleDto
    {
        [EnumMember(Value = "opertator")]     Opertator = 0,
        [EnumMember(Value = "caller")]        Caller = 1,
    }
}

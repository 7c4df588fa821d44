using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents possible action qualifiers for an action that are used in some sports for more meaningful classifications.
    /// If any of them is not specified then the qualifier will be null in that action.
    /// </summary>
    [DataContract]
    public enum ActionQualifier
    {
        /// <summary>
        /// Serialized as an empty string on the wire. Being the first member, it is also the
        /// default value, so an action whose qualifier is not set maps here rather than to a real
        /// qualifier.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// This event was not verified and can be overridden. This may represent 2 rebounds, when 2 rebounds are indicated, 
        /// only the first is confirmed and the second is added as a rebound without qualification.
        /// </summary>
        [EnumMember(Value = "confirmed")]
        Confirmed,

        /// <summary>
        /// A basket occurred from an offensive rebound.
        /// </summary>
        [EnumMember(Value = "2ndchance")]
        SecondChance,

        /// <summary>
        /// A basket made off a live turnover, before the defense has an opportunity to retreat.
        /// </summary>
        [EnumMember(Value = "fastbreak")]
        FastBreak,

        /// <summary>
        /// A basket made off a live turnover, before the defense has an opportunity to retreat.
        /// </summary>
        [EnumMember(Value = "fromturnover")]
        FromTurnover,

        /// <summary>
        /// This indicates that the defensive player goaltended the shot while the ball is on the downward path towards 
        /// the basket, or a foul by the defense while shooting which results in 2 free throws, when 2 free throws are 
        /// indicated, only the first is confirmed and the second is added without qualification.
        /// </summary>
        [EnumMember(Value = "defensivegoaltending")]
        DefensiveGoalTending,

        /// <summary>
        /// The shot attempt was within the 3-second area. If this event occurred as a result of a 2-point field goal attempt, 
        /// the shot value will be set to 3 points.
        /// </summary>
        [EnumMember(Value = "pointsinthepaint")]
        PointsInThePaint,

        /// <summary>
        /// This indicates that the defensive player blocked the shot without causing a change of possession.
        /// </summary>
        [EnumMember(Value = "blocked")]
        Blocked,

        /// <summary>
        /// This indicates that the event will be attributed to the team.
        /// </summary>
        [EnumMember(Value = "team")]
        Team,

        /// <summary>
        /// This indicates that the player will shoot 1 free throw and possession will end. When a missed shot is followed 
        /// by an event with a 1-free throw qualifier, the 1-free throw event should be ignored if the player has been awarded 
        /// more than 1 free throw.
        /// </summary>
        [EnumMember(Value = "1freethrow")]
        OneFreeThrow,

        /// <summary>
        /// This indicates that the player will shoot 2 free throws and possession will end. When a missed shot is followed 
        /// by an event with a 2-free throw qualifier, the event with the 1- or 3-free throw qualifier should be ignored. 
        /// If the player has been awarded 1 free throw and the second missed, they should be awarded a second free throw. 
        /// If the player has been awarded 3 free throws and they make all 3 the 2-free throw should be ignored. If the player 
        /// has been awarded 3 free throws and they make the first missing the next two, the 2-free throw should replace the 3.
        /// </summary>
        [EnumMember(Value = "2freethrow")]
        TwoFreeThrow,

        /// <summary>
        /// This indicates that the player will shoot 3 free throws and possession will end. When a missed shot is followed 
        /// by an event with a 3-free throw qualifier, the 2-free throw event should be ignored. When a missed shot is followed 
        /// by events with 1-free throw and 3-free throw qualifiers, the 3-free throw should replace the 1-free throw.
        /// </summary>
        [EnumMember(Value = "3freethrow")]
        ThreeFreeThrow,

        /// <summary>
        /// This indicates that the player will shoot return for a second free throw if they make the first.
        /// </summary>
        [EnumMember(Value = "oneandone")]
        OneAndOne,

        /// <summary>
        /// This indicates that the event resulting from a rebound qualifier was the result of a block.
        /// </summary>
        [EnumMember(Value = "block")]
        Block,

        /// <summary>
        /// This indicates that the event resulting from a rebound qualifier was the result of a double foul, 
        /// a foul on the block or the other player had established position, or an offensive foul.
        /// </summary>
        [EnumMember(Value = "charge")]
        Charge,

        /// <summary>
        /// This indicates that the event resulting from a rebound qualifier was the result of a held ball, a scramble 
        /// out-of-bounds, an offensive foul without control of the ball, or a jump ball (when it was previously in control).
        /// </summary>
        [EnumMember(Value = "offtheball")]
        OffTheBall,

        /// <summary>
        /// For offensive rebounds when a shot attempt preceded the rebound, otherwise this event occurs as a result of a loose ball.
        /// </summary>
        [EnumMember(Value = "shooting")]
        Shooting,

        /// <summary>
        /// For defensive rebounds occurring when the team that rebounded the basket is guarding its goal unimpeded, 
        /// and no offensive player attempted a shot.
        /// </summary>
        [EnumMember(Value = "clearpath")]
        ClearPath,

        /// <summary>
        /// For rebounds occurring immediately after a held ball, jump ball or double foul.
        /// </summary>
        [EnumMember(Value = "looseball")]
        LooseBall,

        /// <summary>
        /// For rebounds which are direct results of a missed field goal with specific interference that the offensive 
        /// team was making an offensive rebound.
        /// </summary>
        [EnumMember(Value = "blocking")]
        Blocking,

        /// <summary>
        /// For rebounds which are direct results of a missed field goal attempt and there is specific interference by 
        /// a player trying to gain a position on the ball to obtain a rebound.
        /// </summary>
        [EnumMember(Value = "defensive")]
        Defensive,

        /// <summary>
        /// For rebounds which are direct results of a missed field goal with interference by a player outside the playing 
        /// court attempting to gain a rebound, or contact by a member of the benchTeam who has re-entered the court after 
        /// a player or coach has been disqualified.
        /// </summary>
        [EnumMember(Value = "delayofgame")]
        DelayOfGame,

        /// <summary>
        /// For rebounds which are direct results of a missed field goal with interference by a player outside the playing 
        /// court attempting to gain a rebound, or contact by a member of the benchTeam who has re-entered the court after 
        /// a player or coach has been disqualified.
        /// </summary>
        [EnumMember(Value = "double")]
        Double,

        /// <summary>
        /// For timeouts requested because of the Blood Substitution Rule (StatisticianResponsibilities).
        /// </summary>
        [EnumMember(Value = "bloodrule")]
        BloodRule,

        /// <summary>
        /// For timeouts requested because of Instant Replay Review (StatisticianResponsibilities).
        /// </summary>
        [EnumMember(Value = "callreview")]
        CallReview,

        /// <summary>
        /// For timeouts in excess of the allotted number of re-entries.
        /// </summary>
        [EnumMember(Value = "prevgame")]
        PrevGame,

        /// <summary>
        /// For timeouts that should be carried over to the next contest.
        /// </summary>
        [EnumMember(Value = "teamlate")]
        TeamLate,

        /// <summary>
        /// For timeouts in excess of the allotted number of re-entries.
        /// </summary>
        [EnumMember(Value = "early")]
        Early,

        /// <summary>
        /// For timeouts that should be carried over to the next contest.
        /// </summary>
        [EnumMember(Value = "equipment")]
        Equipment,

        /// <summary>
        /// For timeouts due to venue issues such as the public address system failing.
        /// </summary>
        [EnumMember(Value = "venue")]
        Venue,

        /// <summary>
        /// For timeouts due to a change in the weather.
        /// </summary>
        [EnumMember(Value = "weather")]
        Weather,

        /// <summary>
        /// For timeouts due to audience egress.
        /// </summary>
        [EnumMember(Value = "spectator")]
        Spectator,

        /// <summary>
        /// For timeouts due to the need for a medical evaluation, care and treatment of the game official or game official's aide.
        /// </summary>
        [EnumMember(Value = "medical")]
        Medical,

        /// <summary>
        /// For a player control foul when the ball is kicked (in soccer).
        /// </summary>
        [EnumMember(Value = "kickedball")]
        KickedBall,

        /// <summary>
        /// For unsportsmanlike fouls when the player did not make use of his hands unfairly.
        /// </summary>
        [EnumMember(Value = "foul")]
        Foul,

        /// <summary>
        /// For adding seconds to clock.
        /// </summary>
        [EnumMember(Value = "second_plus")]
        SecondPlus,

        /// <summary>
        /// For subtracting seconds from clock.
        /// </summary>
        [EnumMember(Value = "second_minus")]
        SecondMinus,

        /// <summary>
        /// For adding minutes to clock.
        /// </summary>
        [EnumMember(Value = "minute_plus")]
        MinutePlus,

        /// <summary>
        /// For subtracting minutes from clock.
        /// </summary>
        [EnumMember(Value = "minute_minus")]
        MinuteMinus,

        /// <summary>
        /// For fouls in which the primary action occurs while the ball is dead.
        /// </summary>
        [EnumMember(Value = "deadball")]
        DeadBall,

        /// <summary>
        /// For fouls that prevent a team from gaining an advantage or obtaining possession and involve contact.
        /// </summary>
        [EnumMember(Value = "classa")]
        ClassA,

        /// <summary>
        /// For fouls that provides a direct advantage for the team that has been fouled against.
        /// </summary>
        [EnumMember(Value = "classb")]
        ClassB,

        /// <summary>
        /// For fouls that are non-contact, procedural, bookkeeping, or other fouls which do not 
        /// warrant assessment of one or two free throws.
        /// </summary>
        [EnumMember(Value = "administrative")]
        Administrative,

        /// <summary>
        /// For fouls that are flagrant but do not warrant disqualification.
        /// </summary>
        [EnumMember(Value = "flagrant1")]
        Flagrant1,

        /// <summary>
        /// For fouls which are flagrant and warrant disqualification.
        /// </summary>
        [EnumMember(Value = "flagrant2")]
        Flagrant2,

        /// <summary>
        /// For fouls that involve contact while the ball is dead.
        /// </summary>
        [EnumMember(Value = "contactdeadball")]
        ContactDeadBall,

        /// <summary>
        /// For fouls in which the primary action occurs while the ball is live.
        /// </summary>
        [EnumMember(Value = "direct")]
        Direct,

        /// <summary>
        /// For non-player class B or technical fouls.
        /// </summary>
        [EnumMember(Value = "benchclassb")]
        BenchClassB,

        /// <summary>
        /// For coach class B or technical fouls.
        /// </summary>
        [EnumMember(Value = "coachclassb")]
        CoachClassB,

        /// <summary>
        /// For coach conduct that is undetermined.
        /// </summary>
        [EnumMember(Value = "coachindirect")]
        CoachIndirect,
    }
}

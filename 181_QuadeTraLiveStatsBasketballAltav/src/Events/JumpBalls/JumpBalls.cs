/*
 * Contracts for jump balls and jump ball situations. Registered, edited and recovered jump balls
 * and registered or edited situations derive from GameActionEventDto, while
 * PlayersForJumpBallSelectedEventDto derives only from EventDto. A registered situation may carry
 * a JumpBallSituationResolutionPlayerRequestDto naming which team takes a rebound, a turnover and
 * a steal.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls
{
    /// <summary>
    /// Each of the three TeamIdDto fields defaults to Unspecified when not set, which keeps an
    /// absent team distinct from Team1 or Team2.
    /// </summary>
    [DataContract]
    public class JumpBallSituationResolutionPlayerRequestDto
    {
        [DataMember(Name = "reboundTeamId")]
        public TeamIdDto ReboundTeamId { get; set; }

        [DataMember(Name = "turnoverTeamId")]
        public TeamIdDto TurnoverTeamId { get; set; }

        [DataMember(Name = "stealTeamId")]
        public TeamIdDto StealTeamId { get; set; }
    }

    [DataContract]
    public class JumpBallEditedEventDto : GameActionEventDto
    {
        [DataMember(Name = "team1PlayerId")]
        public int Team1PlayerId { get; set; }

        [DataMember(Name = "team2PlayerId")]
        public int Team2PlayerId { get; set; }

        [DataMember(Name = "winnerTeamId")]
        public TeamIdDto WinnerTeamId { get; set; }
    }

    [DataContract]
    public class JumpBallRecoveredEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        /// <summary>
        /// JumpBallWonId and JumpBallLostId are plain ints; nothing here checks that they refer to
        /// existing actions or differ from each other.
        /// </summary>
        [DataMember(Name = "jumpBallWonId")]
        public int JumpBallWonId { get; set; }

        [DataMember(Name = "jumpBallLostId")]
        public int JumpBallLostId { get; set; }

        [DataMember(Name = "winnerTeamId")]
        public TeamIdDto WinnerTeamId { get; set; }
    }

    [DataContract]
    public class JumpBallRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }
    }

    [DataContract]
    public class JumpBallSituationEditedEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        [DataMember(Name = "reason")]
        public ActionSubtypeDto Reason { get; set; }
    }

    [DataContract]
    public class JumpBallSituationRegisteredEventDto : GameActionEventDto
    {
        [DataMember(Name = "gameTime")]
        public GameActionTimeInfoDto GameTime { get; set; }

        /// <summary>
        /// Reason uses the full ActionSubtypeDto, so any subtype, not only jump ball ones such as
        /// HeldBall or LodgedBall, passes the type.
        /// </summary>
        [DataMember(Name = "reason")]
        public ActionSubtypeDto Reason { get; set; }

        [DataMember(Name = "ballAwardedTeamId")]
        public TeamIdDto BallAwardedTeamId { get; set; }

        [DataMember(Name = "playerRequest")]
        public JumpBallSituationResolutionPlayerRequestDto PlayerRequest { get; set; }
    }

    [DataContract]
    public class PlayersForJumpBallSelectedEventDto : EventDto
    {
        /// <summary>
        /// Player ids default to 0 when unset; the type does not make either optional.
        /// </summary>
        [DataMember(Name = "team1PlayerId")]
        public int Team1PlayerId { get; set; }

        [DataMember(Name = "team2PlayerId")]
        public int Team2PlayerId { get; set; }
    }
}

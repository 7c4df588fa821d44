/*
 * Status is a serializable snapshot of a game's live state: the overall state, the capture and
 * risk statuses, the phase, the clock, the score, the players on the pitch, the goalkeepers and
 * golden-goal data. The state, capture status, risk status, kicking-off team and golden-goal flag
 * are marked required. The rest are optional and may be absent.
 */
using JetBrains.Annotations;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Phases;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class Status
    {
        [DataMember(Name = "state", IsRequired = true)]
        public GameState State { [UsedImplicitly]get; set; }
        
        [DataMember(Name = "statsCaptureStatus", IsRequired = true)]
        public StatsCaptureStatus StatsCaptureStatus { [UsedImplicitly]get; set; }
        
        [DataMember(Name = "actionRiskStatus", IsRequired = true)]
        public ActionRiskStatus ActionRiskStatus { get; set; }
        
        /// <summary>
        /// Optional and nullable, so a status can be sent without a phase.
        /// </summary>
        [DataMember(Name = "phase", IsRequired = false)]
        public Phase Phase { [UsedImplicitly]get; set; }
        
        /// <summary>
        /// Nullable, so it is omitted or null when no phase state applies.
        /// </summary>
        [DataMember(Name = "phaseState", IsRequired = false)]
        public PhaseState? PhaseState { [UsedImplicitly]get; set; }

        [DataMember(Name = "clock", IsRequired = false)]
        public Clock Clock { [UsedImplicitly]get; set; }
        
        [DataMember(Name = "score", IsRequired = false)]
        public Score Score { [UsedImplicitly]get; set; }
        
        /// <summary>
        /// Integer id lists, one per team, with the team one and team two fields kept separate;
        /// each may be null.
        /// </summary>
        [DataMember(Name = "teamOnePlayersOnPitch", IsRequired = false)]
        public int[] TeamOnePlayersOnPitch { [UsedImplicitly]get; set; }
        
        [DataMember(Name = "teamTwoPlayersOnPitch", IsRequired = false)]
        public int[] TeamTwoPlayersOnPitch { [UsedImplicitly]get; set; }
        
        /// <summary>
        /// Null when a team has no active goalkeeper recorded.
        /// </summary>
        [DataMember(Name = "teamOneActiveGoalKeeper", IsRequired = false)]
        public int? TeamOneActiveGoalKeeper { [UsedImplicitly]get; set; }
        
        [DataMember(Name = "teamTwoActiveGoalKeeper", IsRequired = false)]
        public int? TeamTwoActiveGoalKeeper { [UsedImplicitly]get; set; }
        
        /// <summary>
        /// Not nullable, so when the field is missing it reads as false.
        /// </summary>
        [DataMember(Name = "isPenaltyShootoutPlayersConfirmed", IsRequired = false)]
        public bool IsPenaltyShootoutPlayersConfirmed { [UsedImplicitly]get; set; }

        /// <summary>
        /// The team which will kick off the game at the start of the current phase.
        /// </summary>
        [DataMember(IsRequired = true, Name = "currentPhaseTeamKickingOffGame")]
        public TeamId CurrentPhaseTeamKickingOffGame { [UsedImplicitly]get; set; }

        [DataMember(IsRequired = true, Name = "isInGoldenGoalState")]
        public bool IsInGoldenGoalState { [UsedImplicitly]get; set; }

        /// <summary>
        /// Nullable, so a value is only present when one has been set; it sits alongside the
        /// required IsInGoldenGoalState flag.
        /// </summary>
        [DataMember(IsRequired = false, Name = "goldenGoalTimeMilliseconds")]
        public int? GoldenGoalTimeMilliseconds { get; set; }
    }
}

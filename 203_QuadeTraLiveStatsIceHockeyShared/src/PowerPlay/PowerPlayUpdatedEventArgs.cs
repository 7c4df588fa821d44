/*
 * Carries a snapshot of power play state for one fixture to handlers of an update event. It holds
 * player counts on ice for each team, the team with the advantage, penalty box and waiting players
 * for each team, and deleted foul serve start and end identifiers. It also records where the power
 * play end and the last player-left moment fall in time. The constructor copies each argument into
 * a matching get-only property, so values cannot be reassigned after creation.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay
{
    /// <summary>
    /// This event is raised when the power play aggregator has been updated.
    /// </summary>
    
    public class PowerPlayUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// The arrays are stored as the references passed in, so later changes the caller makes to
        /// them remain visible through these properties. Nothing here checks any argument for null.
        /// </summary>
        public PowerPlayUpdatedEventArgs(string fixtureId, Guid correlationId, TimeSpan? powerPlayEndGameClock,
            int? powerPlayEndPeriodSequenceNumber, int? powerPlayEndPeriodNumber, bool? powerPlayEndPeriodIsOvertime,
            int teamOnePlayersOnIce, int teamTwoPlayersOnIce, TeamId? teamWithAdvantage, PenaltyBoxPlayer[] teamOnePenaltyBoxPlayers,
            PenaltyBoxPlayer[] teamTwoPenaltyBoxPlayers, PenaltyBoxPlayer[] teamOneWaitingPlayers, PenaltyBoxPlayer[] teamTwoWaitingPlayers,
            Guid[] deletedFoulServeStarts, Guid[] deletedFoulServeEnds, TimeSpan? lastPlayerLeftOnGameClock, Guid? lastPlayerLeftOnPeriodId)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            PowerPlayEndGameClock = powerPlayEndGameClock;
            PowerPlayEndPeriodSequenceNumber = powerPlayEndPeriodSequenceNumber;
            PowerPlayEndPeriodNumber = powerPlayEndPeriodNumber;
            PowerPlayEndPeriodIsOvertime = powerPlayEndPeriodIsOvertime;
            TeamOnePlayersOnIce = teamOnePlayersOnIce;
            TeamTwoPlayersOnIce = teamTwoPlayersOnIce;
            TeamWithAdvantage = teamWithAdvantage;
            TeamOnePenaltyBoxPlayers = teamOnePenaltyBoxPlayers;
            TeamTwoPenaltyBoxPlayers = teamTwoPenaltyBoxPlayers;
            TeamOneWaitingPlayers = teamOneWaitingPlayers;
            TeamTwoWaitingPlayers = teamTwoWaitingPlayers;
            // The deletedFoulServeStarts argument is stored in the property named
            // DeletedFoulServeStars.
            DeletedFoulServeStars = deletedFoulServeStarts;
            DeletedFoulServeEnds = deletedFoulServeEnds;
            LastPlayerLeftOnGameClock = lastPlayerLeftOnGameClock;
            LastPlayerLeftOnPeriodId = lastPlayerLeftOnPeriodId;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        /// <summary>
        /// The four power play end values are each nullable, so any of them can be absent, and
        /// nothing here requires them to be set together.
        /// </summary>
        public TimeSpan? PowerPlayEndGameClock { get; }
        public int? PowerPlayEndPeriodSequenceNumber { get; }
        public int? PowerPlayEndPeriodNumber { get; }
        public bool? PowerPlayEndPeriodIsOvertime { get; }
        public int TeamOnePlayersOnIce { get; }
        public int TeamTwoPlayersOnIce { get; }
        public TeamId? TeamWithAdvantage { get; }
        public PenaltyBoxPlayer[] TeamOnePenaltyBoxPlayers { get; }
        public PenaltyBoxPlayer[] TeamTwoPenaltyBoxPlayers { get; }
        public PenaltyBoxPlayer[] TeamOneWaitingPlayers { get; }
        public PenaltyBoxPlayer[] TeamTwoWaitingPlayers { get; }
        public Guid[] DeletedFoulServeStars { get; }
        public Guid[] DeletedFoulServeEnds { get; }
        /// <summary>
        /// The last player-left clock and its period identifier are likewise separate nullable
        /// values with no check tying them together.
        /// </summary>
        public TimeSpan? LastPlayerLeftOnGameClock { get; }
        public Guid? LastPlayerLeftOnPeriodId { get; }
    }
}

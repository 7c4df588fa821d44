/*
 * Records both teams' lineups for a game-set and reports each lineup player as one that must be
 * active.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// An action that contains the lineup of both teams.
    /// </summary>
    public class LineupAction : GameAction, IPlayerGameAction
    {
        public override ActionType Type => ActionType.Lineup;

        [DataMember(Name="teamOneLineup")]
        public PlayerCourtPosition[] TeamOneLineup { get; set; }

        [DataMember(Name="teamTwoLineup")]
        public PlayerCourtPosition[] TeamTwoLineup { get; set; }

        [DataMember(Name="recoveredPlayers")]
        public List<TeamPlayer> RecoveredPlayers { get; set; }

        public LineupAction(Guid id, DateTime time, int gamesetNumber) 
            : base(id, gamesetNumber, time)
        {
            // Starts empty, so RecoveredPlayers is not null after construction unless it is
            // reassigned.
            RecoveredPlayers = [];
        }

        /// <summary>
        /// Yields players lazily, team one's positions before team two's, each marked Active.
        /// Nothing is read until the sequence is enumerated, so lineups set after the call are
        /// still seen.
        /// </summary>
        public IEnumerable<ActionPlayer> GetPlayers()
        {
            foreach (PlayerCourtPosition position in TeamOneLineup)
            {
                yield return new(position.PlayerId, RequiredPlayerStatus.Active);
            }

            foreach (PlayerCourtPosition position in TeamTwoLineup)
            {
                yield return new(position.PlayerId, RequiredPlayerStatus.Active);
            }
        }
    }
}

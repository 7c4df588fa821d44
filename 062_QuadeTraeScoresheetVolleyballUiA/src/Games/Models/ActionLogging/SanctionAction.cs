using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// An action that records a set sanction that has been administered against either of the two teams, or a coach, or a staff member.
    /// </summary>
    public class SanctionAction : GameAction, IPlayerGameAction
    {
        public override ActionType Type => ActionType.Sanction;

        /// <summary>
        /// A team that has been administered a sanction or team of a player that has been administered a sanction.
        /// </summary>
        [DataMember(Name="sanctionedTeamId")]
        public TeamId SanctionedTeamId { get; set; }

        /// <summary>
        /// A target of a sanction.
        /// </summary>
        [DataMember(Name="sanctionFor")]
        public SanctionFor? SanctionFor { get; set; }

        /// <summary>
        /// Null when the sanction targets the team, a coach or a staff member rather than a player.
        /// </summary>
        [DataMember(Name="sanctionedPlayerId")]
        public long? SanctionedPlayerId { get; set; }

        /// <summary>
        /// Penalty or Delay.
        /// </summary>
        [DataMember(Name="sanctionType")]
        public SanctionType? SanctionType { get; set; }

        /// <summary>
        /// Sanction for the same team can be part of two different sanction actions: warning/penalty and expulsion/disqualification
        /// </summary>
        [DataMember(Name="sanctionOutcome")]
        public SanctionOutcome? SanctionOutcome { get; set; }

        /// <summary>
        /// For an expulsion where the player is substituted by another.
        /// </summary>
        [DataMember(Name="substitutedInPlayerId")]
        public long? SubstitutedInPlayerId { get; set; }

        /// <summary>
        /// For a disqualification, this is the ID of the parent Expulsion/Disqualification.
        /// </summary>
        [DataMember(Name="linkedParentActionId")]
        public Guid? LinkedParentActionId { get; set; }

        /// <summary>
        /// Starts empty in the constructor, so it is never null on a freshly built action.
        /// </summary>
        [DataMember(Name="recoveredPlayers")]
        public List<TeamPlayer> RecoveredPlayers { get; set; }

        /// <summary>
        /// The team and outcome are fixed at construction. The target, type and player IDs are
        /// filled in later.
        /// </summary>
        public SanctionAction(
            Guid id, 
            DateTime time, 
            int gamesetNumber, 
            TeamId sanctionedTeamId, 
            SanctionOutcome? sanctionOutcome) 
            : base(id, gamesetNumber, time)
        {
            SanctionedTeamId = sanctionedTeamId;
            SanctionOutcome = sanctionOutcome;
            RecoveredPlayers = [];
        }

        /// <summary>
        /// Only a sanction with a substitution checks players: the sanctioned player must be on
        /// court and the substitute on the bench. If either ID is missing, nothing is yielded.
        /// </summary>
        public IEnumerable<ActionPlayer> GetPlayers()
        {
            if (SanctionedPlayerId.HasValue && SubstitutedInPlayerId.HasValue)
            {
                yield return new(SanctionedPlayerId.Value, RequiredPlayerStatus.OnCourt);
                yield return new(SubstitutedInPlayerId.Value, RequiredPlayerStatus.OnBench);
            }
        }
    }
}

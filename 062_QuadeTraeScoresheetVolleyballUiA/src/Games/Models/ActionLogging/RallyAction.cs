using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// An action that contains the points earned, corresponding to each team, for each rally.
    /// </summary>
    public class RallyAction : GameAction, IPlayerGameAction
    {
        public override ActionType Type => ActionType.Rally;

        [DataMember(Name="servingTeam")]
        public TeamId ServingTeam { get; set; }

        [DataMember(Name="serverId")]
        public long ServerId { get; set; }
        
        [DataMember(Name="serverPosition")]
        public int ServerPosition { get; set; }

        /// <summary>
        /// Null while the rally's winner has not been entered.
        /// </summary>
        [DataMember(Name="winnerTeamId")]
        public TeamId? WinnerTeamId { get; set; }

        /// <summary>
        /// A team that should gain point if <see cref="IsPointReversed"/> is <see langword="false"/>.
        /// </summary>
        [DataMember(Name="pointAwardedToTeamId")]
        public TeamId? PointAwardedToTeamId { get; set; }

        /// <summary>
        /// The type of action that altered this rally's point, if any. Null when the point stands
        /// as played.
        /// </summary>
        [DataMember(Name="pointModifiedByActionType")]
        public ActionType? PointModifiedByActionType { get; set; }

        /// <summary>
        /// Since challenge action can point to a rally action then the rally should be recalculated.
        /// </summary>
        [DataMember(Name="isPointReversed")]
        public bool? IsPointReversed { get; set; }

        [DataMember(Name="isDisabled")]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// The arguments come as (id, time, set), unlike the base constructor.
        /// </summary>
        public RallyAction(Guid id, DateTime time, int gamesetNumber) 
            : base(id, gamesetNumber, time)
        {
        }
        
        /// <summary>
        /// Only the server's status is checked. No other player on court is required by a rally.
        /// </summary>
        public IEnumerable<ActionPlayer> GetPlayers()
        {
            // For a rally action, the server need to be on-court
            yield return new(ServerId, RequiredPlayerStatus.OnCourt);
        }
    }
}

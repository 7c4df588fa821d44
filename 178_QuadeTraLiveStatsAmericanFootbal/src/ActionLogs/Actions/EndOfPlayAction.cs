/*
 * Marks the end of a play for a team at a yard line, with an optional flag for a missed field
 * goal. GetTeam and EndsPlay expose the action through the team and play-ending interfaces.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public class EndOfPlayAction : PlayGameAction, IActionWithYardLine, IActionWithTeam, IPlayEndingAction
    {
        public EndOfPlayAction(Guid id,
            Guid driveId,
            Guid playId,
            TeamId teamId)
            : base(id, driveId, playId)
        {
            TeamId = teamId;
        }

      /// <summary>
      /// Chains to the four-argument constructor, so TeamId is set before AfterFieldGoalMiss. The
      /// shorter constructor leaves the flag false.
      /// </summary>
      public EndOfPlayAction(Guid id,
        Guid driveId,
        Guid playId,
        TeamId teamId,
        bool afterFieldGoalMiss)
        : this(id, driveId, playId, teamId)
      {
        this.AfterFieldGoalMiss = afterFieldGoalMiss;
      }

        public override ActionType Type => ActionType.EndOfPlay;
        public YardLine YardLine { get; set; }

        public TeamId TeamId { get; set; }

        public bool AfterFieldGoalMiss { get; set; }

        /// <summary>
        /// Never returns null, because it wraps the non-nullable TeamId.
        /// </summary>
        public TeamId? GetTeam()
        {
            return TeamId;
        }
        
        public bool EndsPlay(TeamId playTeam)
        {
            return true;
        }
    }
}

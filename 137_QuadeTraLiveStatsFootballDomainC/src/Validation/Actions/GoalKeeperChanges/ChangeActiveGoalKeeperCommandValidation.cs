/*
 * Validates a command that switches a team's active goalkeeper: its one registered check requires
 * the player named by NewGkPlayerId to be an active member of the command's TeamId.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKeeperChanges
{
    internal class ChangeActiveGoalKeeperCommandValidation : FootballCommandValidation<ChangeActiveGoalKeeperCommand>
    {
        public ChangeActiveGoalKeeperCommandValidation()
        {
            AddValidation(PlayerValidation.ForSinglePlayer<ChangeActiveGoalKeeperCommand>(c => c.NewGkPlayerId, c => c.TeamId).WithPlayerIsActive());
        }
    }
}

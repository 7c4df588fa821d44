/*
 * Validates inserting a goalkeeper change into the action log. The constructor registers four
 * checks: the insert-time check for the action, that the entering player is active in the action's
 * team, that the leaving player is active in that team, and a final local check that the two are
 * different players.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKeeperChanges
{
    internal class InsertGoalKeeperChangeCommandValidation : FootballCommandValidation<InsertGoalKeeperChangeCommand>
    {
        public InsertGoalKeeperChangeCommandValidation()
        {
            AddValidation(new InsertActionTimeValidation<GoalKeeperChangeAction>());
            AddValidation(
                PlayerValidation
                    .ForSinglePlayer<InsertGoalKeeperChangeCommand>(c => c.GameAction.PlayerEnteringId, c => c.GameAction.TeamId)
                    .WithPlayerIsActive());
            AddValidation(PlayerValidation
                .ForSinglePlayer<InsertGoalKeeperChangeCommand>(c => c.GameAction.PlayerLeavingId, c => c.GameAction.TeamId)
                .WithPlayerIsActive());
            AddValidation(ValidatePlayers);
        }

        private static void ValidatePlayers(InsertGoalKeeperChangeCommand command, Fixture fixture)
        {
            // Both ids come from the same GameAction, so a change from player 1 to player 1 fails
            // here with a BadRequest error, even when both players pass the activity checks.
            if (command.GameAction.PlayerEnteringId == command.GameAction.PlayerLeavingId)
            {
                throw ErrorCodes
                    .Substitutions.Fixture_GoalKeeperChangeWithSamePlayer.Exception(Resources.Fixture_GoalKeeperChangeWithSamePlayer, ExceptionType.BadRequest);
            }
        }
    }
}

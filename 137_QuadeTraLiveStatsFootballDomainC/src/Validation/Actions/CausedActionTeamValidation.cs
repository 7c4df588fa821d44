/*
 * Rejects a command whose linked causing action was recorded for a different team than the one the
 * command names. Both the action id and the team come from the two selector delegates given at
 * construction, so one class serves any FootballCommandBase command type.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions
{
    internal class CausedActionTeamValidation<TCommand> : ICommandValidation<TCommand> where TCommand : FootballCommandBase
    {
        private readonly Func<TCommand, int?> getCausedByActionId;
        private readonly Func<TCommand, TeamId> getCausedByTeamId;

        public CausedActionTeamValidation(Func<TCommand, int?> getCausedByActionId, Func<TCommand, TeamId> getCausedByTeamId)
        {
            this.getCausedByActionId = getCausedByActionId;
            this.getCausedByTeamId = getCausedByTeamId;
        }

        public void Validate(TCommand command, Fixture fixture)
        {
            var causedByActionId = this.getCausedByActionId(command);
            // With no linked action there is nothing to compare, so the check passes.
            if (!causedByActionId.HasValue)
            {
                return;
            }

            var cardAction = fixture.ActionLog.GetGameAction<GameAction>(causedByActionId.Value);
            var causedByTeamId = this.getCausedByTeamId(command);
            // Example: if the command names team two but the linked action was logged for team
            // one, this throws ActionDoesNotBelongToSpecifiedTeam.
            if (cardAction.Team.Id != causedByTeamId)
            {
                throw ErrorCodes.Teams.ActionDoesNotBelongToSpecifiedTeam.Exception(Resources.Fixture_ValidateActionTeam_Given_action_does_not_belong_to_the_specified_team_);
            }
        }
    }
}

/*
 * Guards deletion of a game action: a penalty shootout players change may be deleted only when it
 * is the last entry in the fixture's action log. Every other action type passes this check.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using Resources = QuadeTra.LiveStats.Football.Domain.Properties.Resources;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions
{
    internal class DeleteGameActionCommandValidation : FootballCommandValidation<DeleteGameActionCommand>
    {
        public DeleteGameActionCommandValidation()
        {
            AddValidation(ValidateIfPsoPlayersChange);
        }

        private static void ValidateIfPsoPlayersChange(DeleteGameActionCommand command, Fixture fixture)
        {
            fixture.ActionLog.TryGetItem(command.GameActionId, out var gameActionToDelete);
            if (gameActionToDelete is PenaltyShootoutPlayersChange)
            {
                var lastAction = fixture.ActionLog.LastOrDefault();
                // Any action logged after the players change, for example a shootout kick, makes
                // the last id differ, and the delete is refused.
                if (lastAction?.Id != command.GameActionId)
                {
                    throw ErrorCodes.PenaltyShootouts.HasActionsAfter.Exception(Resources.DeletePlayersChangeForPenaltyShootoutCommandValidation_CanDeletePenaltyTakersDeclaration_Cannot_delete_penalty_takers_declaration_if_there_are_actions_after_it_);
                }
            }
        }
    }
}

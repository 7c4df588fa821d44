/*
 * Validates assigning the committing player of a free kick. The phase must be in progress, and the
 * free kick named by GameActionId must pass ValidateEffectActionHasNoLink. The player must then
 * pass the single-player active check, resolved against the opponent of the action's team.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick
{
    internal class AssignFreeKickCommittedPlayerCommandValidation : FootballCommandValidation<AssignFreeKickCommittedPlayerCommand>
    {
        public AssignFreeKickCommittedPlayerCommandValidation()
         : base()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());

            // Wrapped in a lambda so the private static helper fits the (command, fixture)
            // delegate that AddValidation takes.
            AddValidation((command, fixture) => ValidateFreeKickHasNoLink(command, fixture));

            // The second selector picks the opponent's id. This matches
            // FreeKickValidations.ValidatePlayers, which checks a committed player against the
            // opponent of the team awarded the free kick.
            AddValidation(PlayerValidation.ForSinglePlayer<AssignFreeKickCommittedPlayerCommand>(c => c.PlayerId,
                              action => action.Team.Opponent.Id)
                              .WithPlayerIsActive());

        }

        private static void ValidateFreeKickHasNoLink(AssignFreeKickCommittedPlayerCommand command, Fixture fixture)
        {
            CausedAndEffectLinkValidations.ValidateEffectActionHasNoLink(fixture, command.GameActionId);
        }
    }
}

/*
 * Validates assigning the suffering player of a free kick. The phase must be in progress, and the
 * free kick must pass ValidateEffectActionHasNoLink. A supplied player must also pass the
 * single-player active check. That check is built once in the constructor and kept in a field, and
 * a null PlayerId skips it entirely.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick
{
    internal class AssignFreeKickSufferedPlayerCommandValidation : FootballCommandValidation<AssignFreeKickSufferedPlayerCommand>
    {
        private readonly PlayerValidation<AssignFreeKickSufferedPlayerCommand> playerValidation;

        public AssignFreeKickSufferedPlayerCommandValidation()
           : base()
        {
            // The selector reads PlayerId.Value, which throws on a null id. This validation must
            // therefore run only behind the null guard in ValidatePlayerIsActive.
            playerValidation = PlayerValidation.ForSinglePlayer<AssignFreeKickSufferedPlayerCommand>(c => c.PlayerId.Value)
                                               .WithPlayerIsActive();

            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation((command, fixture) => ValidateFreeKickHasNoLink(command, fixture));
            AddValidation((command, fixture) => ValidatePlayerIsActive(command, fixture));
        }

        private static void ValidateFreeKickHasNoLink(AssignFreeKickSufferedPlayerCommand command, Fixture fixture)
        {
            CausedAndEffectLinkValidations.ValidateEffectActionHasNoLink(fixture, command.GameActionId);
        }

        private void ValidatePlayerIsActive(AssignFreeKickSufferedPlayerCommand command, Fixture fixture)
        {
            // A null PlayerId is accepted with no player check at all; only a present id reaches
            // the stored player validation.
            if (command.PlayerId != null)
            {
                playerValidation.Validate(command, fixture);
            };
        }
    }
}

/*
 * Validates adding a free kick. The current phase must be in progress, and a
 * CausedByCardValidation is built from selectors over the command.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick
{
    internal class AddFreeKickCommandValidation : FootballCommandValidation<AddFreeKickCommand>
    {
        public AddFreeKickCommandValidation()
           : base()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(new CausedByCardValidation<AddFreeKickCommand>(
                                           c => c.TeamId,
                                           c => c.GameTime,
                                           c => null));

        }
    }
}

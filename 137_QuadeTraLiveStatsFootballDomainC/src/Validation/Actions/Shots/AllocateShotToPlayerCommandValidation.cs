/*
 * Allocating a shot to a player requires that the current phase is in progress. The command's
 * PlayerId must also pass the active-player check, which is built with the PlayerValidation fluent
 * helpers.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    internal class AllocateShotToPlayerCommandValidation : FootballCommandValidation<AllocateShotToPlayerCommand>
    {
        public AllocateShotToPlayerCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            // The selector reads only PlayerId from the command.
            AddValidation(PlayerValidation
                .ForSinglePlayer<AllocateShotToPlayerCommand>(c => c.PlayerId)
                .WithPlayerIsActive());
        }
    }
}

/*
 * Validates a command that adds a corner. It registers one check with the
 * FootballCommandValidation base, CurrentPhaseIsInProgressValidation, and adds no corner-specific
 * rules of its own.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Corner
{
    internal class AddCornerCommandValidation : FootballCommandValidation<AddCornerCommand>
    {
        public AddCornerCommandValidation()
           : base()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}

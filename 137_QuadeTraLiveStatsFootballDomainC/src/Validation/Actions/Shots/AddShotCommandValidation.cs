/*
 * Adding a shot is gated only by the check that the current phase is in progress; no shot fields
 * are inspected here.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    internal class AddShotCommandValidation : FootballCommandValidation<AddShotCommand>
    {
        public AddShotCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}

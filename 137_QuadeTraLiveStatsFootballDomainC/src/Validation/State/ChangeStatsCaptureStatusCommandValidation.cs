/*
 * The only rule for changing the stats capture status is that the game is not over; every other
 * state is accepted.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State
{
    internal class ChangeStatsCaptureStatusCommandValidation : FootballCommandValidation<ChangeStatsCaptureStatusCommand>
    {
        public ChangeStatsCaptureStatusCommandValidation()
        {
            AddValidation(new GameIsNotOverValidation());
        }
    }
}

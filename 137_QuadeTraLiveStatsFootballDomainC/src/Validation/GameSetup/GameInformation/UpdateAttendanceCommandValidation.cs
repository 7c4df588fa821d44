/*
 * Registers GameIsNotOverValidation as the only check for UpdateAttendanceCommand, so attendance
 * updates go through the same game-over check as confirming a game action.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation
{
    using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
    using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

    public class UpdateAttendanceCommandValidation : FootballCommandValidation<UpdateAttendanceCommand>
    {
        public UpdateAttendanceCommandValidation()
        {
            AddValidation(new GameIsNotOverValidation());
        }
    }
}

/*
 * Updates the attendance figure on the fixture. The command's timestamp and attendance value are
 * forwarded as given.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Setup;

internal sealed class UpdateAttendanceCommandHandler : FootballCommandHandlerBase<UpdateAttendanceCommand>
{
    public UpdateAttendanceCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new UpdateAttendanceCommandValidation())
    {
    }

    protected override void Execute(UpdateAttendanceCommand command, Fixture fixture)
    {
        // Neither the attendance value nor the timestamp is checked here; range rules belong to
        // UpdateAttendanceCommandValidation.
        fixture.UpdateAttendance(command.TimeStampUtc, command.Attendance);
    }
}

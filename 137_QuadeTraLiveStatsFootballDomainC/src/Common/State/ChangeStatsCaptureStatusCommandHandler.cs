using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State
{
    /// <summary>
    /// Handles 'change stats capture status' commands submitted from the UI.
    /// </summary>
    public class ChangeStatsCaptureStatusCommandHandler : FootballCommandHandlerBase<ChangeStatsCaptureStatusCommand>
    {
        /// <summary>
        /// Initializes a new instance of the ChangeStatsCaptureStatusCommandHandler class.
        /// </summary>
        /// <param name="repository">Fixture repository.</param>
        public ChangeStatsCaptureStatusCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new ChangeStatsCaptureStatusCommandValidation())
        {
        }

        /// <summary>
        /// A request to change to NoStats is passed over without any change or error, so the
        /// command succeeds but the capture status stays as it was.
        /// </summary>
        protected override void Execute(ChangeStatsCaptureStatusCommand command, Fixture fixture)
        {
            // Only real capture levels reach the Fixture. The NoStats value never gets recorded
            // through this handler.
            if (command.ChangedCaptureStatus != StatsTypes.NoStats)
            {
                fixture.ChangeStatsCaptureStatus(command.TimeStampUtc, command.GameTime, command.ChangedCaptureStatus);
            }
        }
    }
}

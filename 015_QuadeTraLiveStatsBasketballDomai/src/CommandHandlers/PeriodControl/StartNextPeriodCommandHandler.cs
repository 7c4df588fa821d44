using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.PeriodControl
{
    /// <summary>
    /// Handler for StartNextPeriodCommand.
    /// </summary>
    public sealed class StartNextPeriodCommandHandler : CommandHandlerBase<StartNextPeriodCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartNextPeriodCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public StartNextPeriodCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, StartNextPeriodCommand command)
        {
            // The period start is stamped with the time the command supplies.
            fixture.StartPeriod(command.TimeStampUtc);
        }
    }
}

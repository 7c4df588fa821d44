using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.PeriodControl
{
    /// <summary>
    /// Handler for FinishCurrentPeriodCommand.
    /// </summary>
    public class FinishCurrentPeriodCommandHandler : CommandHandlerBase<FinishCurrentPeriodCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinishCurrentPeriodCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public FinishCurrentPeriodCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, FinishCurrentPeriodCommand command)
        {
            // Ends the current period; validation is left to the fixture, since no validator is
            // passed.
            fixture.FinishCurrentPeriod();
        }
    }
}

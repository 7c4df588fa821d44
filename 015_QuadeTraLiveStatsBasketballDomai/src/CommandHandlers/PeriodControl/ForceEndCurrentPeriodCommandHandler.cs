using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.PeriodControl
{
    /// <summary>
    /// Handler for the ForceEndCurrentPeriodCommand.
    /// </summary>
    /// <seealso cref="QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.CommandHandlerBase&lt;QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl.ForceEndCurrentPeriodCommand>" />
    public class ForceEndCurrentPeriodCommandHandler : CommandHandlerBase<ForceEndCurrentPeriodCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ForceEndCurrentPeriodCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The aggregate repository for fixtures.</param>
        public ForceEndCurrentPeriodCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The conceptual target of the command.</param>
        /// <param name="command">The <see cref="ForceEndCurrentPeriodCommand"/>.</param>
        protected override void Execute(Fixture fixture, ForceEndCurrentPeriodCommand command)
        {
            // Ends the current period without any validator here; whatever checks apply are inside
            // the fixture.
            fixture.ForceEndCurrentPeriod();
        }
    }
}

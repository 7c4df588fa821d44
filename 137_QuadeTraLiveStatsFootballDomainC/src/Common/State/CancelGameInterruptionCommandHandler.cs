using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State
{
    /// <summary>
    /// Handles cancel game 'interruption' commands submitted from the UI.
    /// </summary>
    internal class CancelGameInterruptionCommandHandler : FootballCommandHandlerBase<CancelGameInterruptionCommand>
    {
        /// <summary>
        /// Initializes a new instance of the CancelGameInterruptionCommandHandler class.
        /// </summary>
        /// <param name="repository">The fixture repository.</param>
        public CancelGameInterruptionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new CancelGameInterruptionCommandValidation())
        {
        }

        /// <summary>
        /// Takes only the timestamp. The Fixture decides which interruption ends, and
        /// CancelGameInterruptionCommandValidation guards the call first.
        /// </summary>
        protected override void Execute(CancelGameInterruptionCommand command, Fixture fixture)
        {
            fixture.CancelGameInterruption(command.TimeStampUtc);
        }
    }
}

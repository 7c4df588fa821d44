/*
 * Starts the match clock on the fixture from the command's UTC timestamp and game time.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Soccer.Clock
{
    public class StartClockCommandHandler : FootballCommandHandlerBase<StartClockCommand>
    {
        /// <summary>
        /// The validation is declared for ClockCommand rather than StartClockCommand, so one
        /// validation shared by clock commands can be injected.
        /// </summary>
        public StartClockCommandHandler(IAggregateRepository<Fixture, string> repository,
            ICommandValidation<ClockCommand> validation) : base(repository, validation)
        {

        }

        protected override void Execute(StartClockCommand command, Fixture fixture)
        {
            fixture.StartClock(command.TimeStampUtc, command.GameTime);
        }
    }
}

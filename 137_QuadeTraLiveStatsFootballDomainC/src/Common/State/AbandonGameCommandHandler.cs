using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State
{
    /// <summary>
    /// Handles 'abandon game' commands submitted from the UI.
    /// </summary>
    public class AbandonGameCommandHandler : FootballCommandHandlerBase<AbandonGameCommand>
    {
        /// <summary>
        /// Initializes a new instance of the AbandonGameCommandHandler class.
        /// </summary>
        /// <param name="repository">The fixture repository.</param>
        /// <param name="validation">Command validation.</param>
        public AbandonGameCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<AbandonGameCommand> validation) : base(repository, validation)
        {
        }

        /// <summary>
        /// Passes the game time, reason and type to the Fixture, so the record of an abandoned game
        /// keeps where in the match it stopped and why.
        /// </summary>
        protected override void Execute(AbandonGameCommand command, Fixture fixture)
        {
            fixture.AbandonGame(command.GameTime, command.TimeStampUtc, command.Reason, command.Type);
        }
    }
}

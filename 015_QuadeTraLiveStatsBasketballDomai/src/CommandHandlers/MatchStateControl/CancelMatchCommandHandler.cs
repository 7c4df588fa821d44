/*
 * Handles a cancel-match command. The handler base receives a CancelMatchCommandValidation, and
 * once it supplies the fixture the handler only calls CancelMatch on it.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl
{
    public sealed class CancelMatchCommandHandler : CommandHandlerBase<CancelMatchCommand>
    {
        /// <summary>
        /// The validation instance is built for each handler and handed to the base, which is where
        /// command checking is configured.
        /// </summary>
        public CancelMatchCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new CancelMatchCommandValidation())
        {
        }

        protected override void Execute(Fixture fixture, CancelMatchCommand command)
        {
            fixture.CancelMatch();
        }
    }
}

using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl
{
    /// <summary>
    /// Handler for CancelMatchDelayCommand.
    /// </summary>
    public class CancelMatchDelayCommandHandler : CommandHandlerBase<CancelMatchDelayCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CancelMatchDelayCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public CancelMatchDelayCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, CancelMatchDelayCommand command)
        {
            // The fixture method is named CancelDelayMatch, not the command's order of words.
            fixture.CancelDelayMatch();
        }
    }
}

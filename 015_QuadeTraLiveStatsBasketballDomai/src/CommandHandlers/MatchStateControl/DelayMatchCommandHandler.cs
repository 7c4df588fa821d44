using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl
{
    /// <summary>
    /// Handler for DelayMatchCommand.
    /// </summary>
    public class DelayMatchCommandHandler : CommandHandlerBase<DelayMatchCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DelayMatchCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public DelayMatchCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, DelayMatchCommand command)
        {
            // The delay value and the translated reason are applied together.
            fixture.DelayMatch(command.Delay, CommandModelTranslator.Translate(command.StartDelayReason));
        }
    }
}

/*
 * Sets the type of an existing foul after translating the command's foul type into its domain
 * value.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
    public sealed class AssignFoulTypeCommandHandler : CommandHandlerBase<AssignFoulTypeCommand>
    {
        public AssignFoulTypeCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, AssignFoulTypeCommand command)
        {
            // Only the foul id and the translated type reach the fixture, with no extra checks
            // made in this handler.
            fixture.AssignFoulType(command.FoulId, CommandModelTranslator.Translate(command.FoulType));
        }
    }
}

/*
 * Sets the type of a recorded foul: loads the Fixture by FixtureId, calls AssignFoulType with the
 * foul id and type, then stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls
{
    public class AssignFoulTypeCommandHandler : CommandHandlerBase<AssignFoulTypeCommand>
    {
        public AssignFoulTypeCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(AssignFoulTypeCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.AssignFoulType(command.FoulId, command.FoulType);
            // Reached only after AssignFoulType returns without throwing.
            Repository.Store(fixture);
        }
    }
}

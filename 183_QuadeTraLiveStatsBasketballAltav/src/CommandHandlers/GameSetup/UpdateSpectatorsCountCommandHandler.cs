/*
 * Sets a fixture's spectator count: loads the Fixture by FixtureId, calls UpdateSpectatorsCount,
 * and stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup
{
    public class UpdateSpectatorsCountCommandHandler : CommandHandlerBase<UpdateSpectatorsCountCommand>
    {
        public UpdateSpectatorsCountCommandHandler(IRepository repository) : base(repository)
        {
        }

        protected override void Execute(UpdateSpectatorsCountCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // The count is passed as received; this handler makes no check of its own.
            fixture.UpdateSpectatorsCount(command.SpectatorsCount);
            Repository.Store(fixture);
        }
    }
}

/*
 * Gives a recorded foul its free throws: loads the Fixture, calls AwardFoulWithFreeThrows with the
 * foul id and count, and stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls
{
    public class AwardFoulWithFreeThrowsCommandHandler : CommandHandlerBase<AwardFoulWithFreeThrowsCommand>
    {
        public AwardFoulWithFreeThrowsCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(AwardFoulWithFreeThrowsCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // FreeThrowCount reaches the fixture unchanged; this handler checks no range.
            fixture.AwardFoulWithFreeThrows(command.FoulId, command.FreeThrowCount);
            Repository.Store(fixture);
        }
    }
}

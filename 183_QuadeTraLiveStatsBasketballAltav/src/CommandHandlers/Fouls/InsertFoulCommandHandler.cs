/*
 * Inserts a foul into a fixture's recorded actions: loads the Fixture, calls InsertFoul, then
 * stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls
{
    public class InsertFoulCommandHandler : CommandHandlerBase<InsertFoulCommand>
    {
        public InsertFoulCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(InsertFoulCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // Position is the one argument EditFoul lacks, and the rest follow EditFoul's order.
            // Location again goes through unconverted, unlike in RegisterFoulCommandHandler.
            fixture.InsertFoul(command.Position, command.ClockTime, command.Location, command.TeamId, command.PlayerId,
                               command.FoulType, command.FreeThrowCount, command.FoulOnPlayerId);
            Repository.Store(fixture);
        }
    }
}

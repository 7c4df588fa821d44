/*
 * Attaches a player to a recorded foul: loads the Fixture, calls AllocateFoul with the foul id and
 * player id, and stores the result.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls
{
    public class AllocateFoulCommandHandler : CommandHandlerBase<AllocateFoulCommand>
    {
        public AllocateFoulCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(AllocateFoulCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // The foul is found by FoulId, while RegisterFoulOnCommandHandler identifies its foul
            // by an action number.
            fixture.AllocateFoul(command.FoulId, command.PlayerId);
            Repository.Store(fixture);
        }
    }
}

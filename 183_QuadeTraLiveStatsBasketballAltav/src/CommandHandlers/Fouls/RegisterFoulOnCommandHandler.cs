/*
 * Records the fouled player for an existing foul: loads the Fixture, calls RegisterFoulOn with the
 * foul's action number and the player id, and stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls
{
    public class RegisterFoulOnCommandHandler : CommandHandlerBase<RegisterFoulOnCommand>
    {
        public RegisterFoulOnCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(RegisterFoulOnCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // The foul is named by FoulActionNo, not by the FoulId that AllocateFoul and
            // AssignFoulType use.
            fixture.RegisterFoulOn(command.FoulActionNo, command.PlayerId);
            Repository.Store(fixture);
        }
    }
}

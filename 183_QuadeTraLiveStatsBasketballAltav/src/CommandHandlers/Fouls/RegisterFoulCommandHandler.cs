/*
 * Records a new foul for a team: loads the Fixture, calls RegisterFoul with the clock time, team,
 * foul type and court location, then stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls
{
    public class RegisterFoulCommandHandler : CommandHandlerBase<RegisterFoulCommand>
    {
        public RegisterFoulCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(RegisterFoulCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.RegisterFoul(command.ClockTime, command.TeamId, command.FoulType, command.Location.ToDomain());
            Repository.Store(fixture);
        }
    }
}

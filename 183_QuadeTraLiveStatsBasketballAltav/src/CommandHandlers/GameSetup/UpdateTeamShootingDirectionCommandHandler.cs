/*
 * Sets a team's shooting direction: loads the Fixture, calls UpdateTeamShootingDirection with the
 * team id and direction, then stores the fixture.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup
{
    public class UpdateTeamShootingDirectionCommandHandler : CommandHandlerBase<UpdateTeamShootingDirectionCommand>
    {
        public UpdateTeamShootingDirectionCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(UpdateTeamShootingDirectionCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.UpdateTeamShootingDirection(command.TeamId, command.ShootingDirection);
            // Not reached if the update throws, so this handler stores nothing in that case.
            Repository.Store(fixture);
        }
    }
}

/*
 * Updates the shooting direction of one team after translating both the team id and the direction
 * into domain values.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup
{
    public sealed class UpdateTeamShootingDirectionCommandHandler : CommandHandlerBase<UpdateTeamShootingDirectionCommand>
    {
        public UpdateTeamShootingDirectionCommandHandler(
            IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
			
        }

        protected override void Execute(Fixture fixture, UpdateTeamShootingDirectionCommand command)
        {
            // The fixture receives only the translated team and direction, and this handler makes
            // no checks of its own.
            fixture.UpdateTeamShootingDirection(
                CommandModelTranslator.Translate(command.TeamId),
                CommandModelTranslator.Translate(command.ShootingDirection));
        }

    }
}

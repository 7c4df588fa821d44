/*
 * Replaces both teams' player lists on the fixture. Each command player is translated into the
 * domain type and the command's Validate flag is passed along.
 */
using System.Linq;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Setup;

internal sealed class UpdatePlayersCommandHandler : GameSetupCommandHandler<UpdatePlayersCommand>
{
    public UpdatePlayersCommandHandler(IAggregateRepository<Fixture, string> repository,
        ICommandValidation<UpdatePlayersCommand> validation)
        : base(repository, validation)
    {
    }

    protected override void ExecuteGameSetupCommand(UpdatePlayersCommand command, Fixture fixture)
    {
        // Both lists must be non-null, because Select throws on a null source. The lists are
        // turned into arrays in the same team order the fixture call expects.
        fixture.UpdatePlayers(command.TeamOnePlayers.Select(CommandTranslator.Translate).ToArray(),
            command.TeamTwoPlayers.Select(CommandTranslator.Translate).ToArray(), command.Validate);
    }
}

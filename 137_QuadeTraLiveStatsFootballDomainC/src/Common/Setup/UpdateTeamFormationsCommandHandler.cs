/*
 * Updates both teams' formations, translating each command formation into the domain type and
 * passing the command's Validate flag.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Setup;

internal sealed class UpdateTeamFormationsCommandHandler : GameSetupCommandHandler<UpdateTeamFormationsCommand>
{
    public UpdateTeamFormationsCommandHandler(IAggregateRepository<Fixture, string> repository,
        ICommandValidation<UpdateTeamFormationsCommand> validation)
        : base(repository, validation)
    {
    }

    protected override void ExecuteGameSetupCommand(UpdateTeamFormationsCommand command, Fixture fixture)
    {
        // Team one's formation is translated and passed first, then team two's.
        fixture.UpdateTeamFormations(CommandTranslator.Translate(command.TeamOneFormation),
            CommandTranslator.Translate(command.TeamTwoFormation), command.Validate);
    }
}

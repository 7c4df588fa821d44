/*
 * Applies a partial update to a game's details, officials and rules. Each part is applied only
 * when the command carries it, and the command's Validate flag goes with every fixture call.
 */
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Setup;

internal sealed class UpdateGameInformationCommandHandler : GameSetupCommandHandler<UpdateGameInformationCommand>
{
    public UpdateGameInformationCommandHandler(IAggregateRepository<Fixture, string> repository,
        ICommandValidation<UpdateGameInformationCommand> validation)
        : base(repository, validation)
    {
    }
    
    protected override void ExecuteGameSetupCommand(UpdateGameInformationCommand command, Fixture fixture)
    {
        // A null part means "leave unchanged", and its fixture call is skipped. For example, a
        // command with only Rules set makes one call, to UpdateRules. The calls run in a fixed
        // order: details, then officials, then rules.
        if (command.GameDetails != null)
        {
            fixture.UpdateGameDetails(CommandTranslator.Translate(command.GameDetails), command.Validate);
        }
        if (command.Officials != null)
        {
            // Each official is translated, and the results are gathered into a read-only set
            // before the fixture replaces its officials with them.
            fixture.UpdateOfficials(command.Officials.Select(CommandTranslator.Translate).ToReadOnlySet(), command.Validate);
        }

        if (command.Rules != null)
        {
            fixture.UpdateRules(CommandTranslator.Translate(command.Rules), command.Validate);
        }
    }
}

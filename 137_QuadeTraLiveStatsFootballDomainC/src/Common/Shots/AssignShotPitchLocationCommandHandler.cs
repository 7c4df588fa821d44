/*
 * Assigns a pitch location to an existing shot, found by its game action id, converting the
 * command's location into the domain type.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Shots;

internal class AssignShotPitchLocationCommandHandler : FootballCommandHandlerBase<AssignShotPitchLocationCommand>
{
    /// <summary>
    /// Validation is optional here; when the caller gives none, null is handed to the base handler.
    /// </summary>
    public AssignShotPitchLocationCommandHandler(IAggregateRepository<Fixture, string> repository,
        ICommandValidation<AssignShotPitchLocationCommand> validation = null)
        : base(repository, validation)
    {
    }

    protected override void Execute(AssignShotPitchLocationCommand command, Fixture fixture)
    {
        // Only the id and the translated location reach the fixture, with no timestamp.
        fixture.AssignShotPitchLocation(command.GameActionId, CommandTranslator.Translate(command.Location));
    }
}

/*
 * Edits every detail of an existing foul in one fixture call. The foul type is first adjusted by
 * the fixture for the person and role, and the translated values are then sent to EditFoul
 * together with the unchanged ids and flags.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls;

public sealed class EditFoulCommandHandler : EditGameActionCommandHandlerBase<EditFoulCommand>
{
    public EditFoulCommandHandler(
            IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
	
    }

    /// <summary>
    /// This is the hook of the edit-game-action base class, not Execute.
    /// </summary>
    protected override void ExecuteEditGameAction(Fixture fixture, EditFoulCommand command)
    {
        // A missing location stays null and is not translated, so an edit can leave the foul
        // without a location.
        var location = command.Location != null ? CommandModelTranslator.Translate(command.Location) : null;

        var personRoleDto = CommandModelTranslator.Translate(command.PersonRole);
        // The type that is stored is whatever the fixture returns for this type, person and role,
        // not the raw translated command type. The role is translated once here and reused in the
        // EditFoul call.
        var foulTypeDto = fixture.GetAppropriateDisqualificationFoulType(
	        CommandModelTranslator.Translate(command.FoulType), command.PersonId, personRoleDto);

        // The ids for the game action, the person and the fouled player, along with the
        // compensation flag, are passed untranslated.
        fixture.EditFoul(command.GameActionId,
            CommandModelTranslator.Translate(command.ClockTime),
            location,
            CommandModelTranslator.Translate(command.TeamId),
            command.PersonId,
            personRoleDto,
            foulTypeDto,
            CommandModelTranslator.Translate(command.FreeThrowCount),
            command.FoulOnPlayerId,
            command.IsCompensated);
    }
}

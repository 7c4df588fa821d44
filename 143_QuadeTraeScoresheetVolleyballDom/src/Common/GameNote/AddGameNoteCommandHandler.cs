/*
 * Turns an add command into a new note aggregate and stores it; the command's LinkedActionId fills
 * the factory's protestId argument.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Common.GameNote;

public class AddGameNoteCommandHandler(IVolleyballRepository repository) : VolleyballCommandHandler<AddGameNoteCommand>(repository)
{
    protected override void Execute(AddGameNoteCommand command)
    {
        var gameNote = GameNote.AddGameNote(command.FixtureId, command.Comment, command.Position, command.LinkedActionId, command.Duration);
        Repository.Store(gameNote);
    }
}

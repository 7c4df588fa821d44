/*
 * Applies an edited note's comment and position to the stored aggregate, found by the id carried
 * inside the edited note itself.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Common.GameNote;

public class EditGameNoteCommandHandler(IVolleyballRepository repository) : VolleyballCommandHandler<EditGameNoteCommand>(repository)
{
    protected override void Execute(EditGameNoteCommand command)
    {
        var gameNote = Repository.Get<Domain.Common.GameNote.GameNote>(command.FixtureId, command.GameNote.Id);

        gameNote.EditGameNote(command.GameNote);
        Repository.Store(gameNote);   
    }
}

/*
 * Looks up a note by fixture and id, marks it deleted and stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Common.GameNote;

public class DeleteGameNoteCommandHandler(IVolleyballRepository repository) : VolleyballCommandHandler<DeleteGameNoteCommand>(repository)
{
    protected override void Execute(DeleteGameNoteCommand command)
    {
        var gameNote = Repository.GetOrDefault<Domain.Common.GameNote.GameNote>(command.FixtureId, command.GameNoteId);
        // A missing note ends the command quietly, with no event and no store call.
        if (gameNote == null)
        {
            return;
        }

        gameNote.DeleteGameNote();
        Repository.Store(gameNote);   
    }
}

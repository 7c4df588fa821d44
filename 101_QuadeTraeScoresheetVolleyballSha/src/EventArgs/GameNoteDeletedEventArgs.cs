/*
 * Names the deleted game note by its Guid, alongside the shared event fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GameNoteDeletedEventArgs : BaseEventArgs
{
    public Guid Id { get; set; }

    public GameNoteDeletedEventArgs(BaseEventArgs baseEventArgs, Guid id)
        : base(baseEventArgs)
    {
        Id = id;
    }
}

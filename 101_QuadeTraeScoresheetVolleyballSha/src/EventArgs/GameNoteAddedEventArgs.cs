/*
 * Names the added game note by its Guid, alongside the shared event fields.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GameNoteAddedEventArgs : BaseEventArgs
{
    public Guid Id { get; set; }

    public GameNoteAddedEventArgs(BaseEventArgs baseEventArgs, Guid id)
        : base(baseEventArgs)
    {
        Id = id;
    }
}

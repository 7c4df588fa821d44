/*
 * Names the updated game note by its Guid; the property stays settable after construction.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GameNoteUpdatedEventArgs : BaseEventArgs
{
    public Guid Id { get; set; }

    public GameNoteUpdatedEventArgs(BaseEventArgs baseEventArgs, Guid id)
        : base(baseEventArgs)
    {
        Id = id;
    }
}

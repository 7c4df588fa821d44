/*
 * Declares events for added, updated and deleted game notes; unlike the sibling event interfaces,
 * it has no raise methods.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

public interface IGameNoteEvents
{
    event EventHandler<GameNoteAddedEventArgs> GameNoteAdded;
    event EventHandler<GameNoteUpdatedEventArgs> GameNoteUpdated;
    event EventHandler<GameNoteDeletedEventArgs> GameNoteDeleted;
}

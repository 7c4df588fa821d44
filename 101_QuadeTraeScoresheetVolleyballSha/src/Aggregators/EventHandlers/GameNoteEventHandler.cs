/*
 * Keeps each fixture's list of game notes in step with note add, edit and delete events, then
 * tells subscribers which note changed. The constructor hands this handler to the aggregator, and
 * RegisterEvents must be called before any event reaches it. Each private HandleEvent overload
 * fetches the fixture's value from the aggregator, changes value.Setup.GameNotes, and then calls
 * the matching Raise method with the note's id and the value's IsRebootstrapping flag.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.GameNote;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class GameNoteEventHandler : IEventHandler, IGameNoteEvents
{
    private readonly SharedActionAggregator _aggregator;

    public GameNoteEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
        // Publishing itself on the aggregator lets other handlers call these Raise methods and
        // subscribe to the note events.
        _aggregator.GameNoteEvents = this;
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;
        // The dispatcher picks the HandleEvent overload from the event type given here, so each of
        // the three note events goes to its own overload.
        dispatcher.Register<GameNoteAddedEvent>(this, HandleEvent);
        dispatcher.Register<GameNoteEditedEvent>(this, HandleEvent);
        dispatcher.Register<GameNoteDeletedEvent>(this, HandleEvent);
    }

    public event EventHandler<GameNoteAddedEventArgs> GameNoteAdded;
    public event EventHandler<GameNoteUpdatedEventArgs> GameNoteUpdated;
    public event EventHandler<GameNoteDeletedEventArgs> GameNoteDeleted;

    private void HandleEvent(GameNoteAddedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The event's ProtestId is stored as the note's LinkedActionId, which ties the note to
        // another action.
        var gameNote = new GameNote(@event.AggregateId, @event.Comment, @event.Position)
                    {
                        LinkedActionId = @event.ProtestId,
                        Duration = @event.Duration
                    };
        value.Setup.GameNotes.Add(gameNote);

        RaiseGameNoteAdded(@event, value.IsRebootstrapping, @event.AggregateId);
    }

    private void HandleEvent(GameNoteEditedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // Single throws unless exactly one note has this id, so an edit for an unknown or
        // duplicated note fails before any field changes and raises nothing.
        var existingGameNote = value.Setup.GameNotes.Single(x => x.Id == @event.AggregateId);
        // Only Comment and Position change on edit; Duration and LinkedActionId keep the values
        // set when the note was added.
        existingGameNote.Comment = @event.Comment;
        existingGameNote.Position = @event.Position;

        RaiseGameNoteUpdated(@event, value.IsRebootstrapping, @event.AggregateId);
    }

    private void HandleEvent(GameNoteDeletedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // As in the edit handler, Single throws when the id is missing or appears twice, so
        // nothing is removed and no deleted event is raised.
        var existingGameNote = value.Setup.GameNotes.Single(x => x.Id == @event.AggregateId);
        value.Setup.GameNotes.Remove(existingGameNote);

        RaiseGameNoteDeleted(@event, value.IsRebootstrapping, @event.AggregateId);
    }

    public void RaiseGameNoteAdded(VolleyballEvent @event, bool isRebootstrapping, Guid id)
    {
        var eventArgs = new GameNoteAddedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping), id);

        // With no subscribers the event is null, and the null-conditional call then does nothing.
        GameNoteAdded?.Invoke(this, eventArgs);
    }

    public void RaiseGameNoteUpdated(VolleyballEvent @event, bool isRebootstrapping, Guid id)
    {
        var eventArgs = new GameNoteUpdatedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping), id);

        GameNoteUpdated?.Invoke(this, eventArgs);
    }

    public void RaiseGameNoteDeleted(VolleyballEvent @event, bool isRebootstrapping, Guid id)
    {
        var eventArgs = new GameNoteDeletedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping), id);

        GameNoteDeleted?.Invoke(this, eventArgs);
    }
}

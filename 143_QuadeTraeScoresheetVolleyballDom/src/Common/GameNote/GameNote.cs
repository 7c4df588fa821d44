/*
 * Event-sourced note on a fixture, holding a comment and a position. Public methods don't set
 * fields themselves; each publishes an event, and the private HandleEvent overload registered in
 * the constructor for that event type applies it to state.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.GameNote;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Common.GameNote;

public class GameNote : VolleyballAggregateRoot
{
    public GameNote(string fixtureId, Guid id) : base(fixtureId, id)
    {
        EventDispatcher.Register<GameNoteAddedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameNoteEditedEvent>(this, HandleEvent);
        EventDispatcher.Register<GameNoteDeletedEvent>(this, HandleEvent);
    }

    public string Comment { get; set; }

    public int Position { get; set; }

    /// <summary>
    /// A new Guid is drawn on every call, so two adds with identical input make two separate notes;
    /// protestId and duration travel only in the event and aren't kept as properties.
    /// </summary>
    public static GameNote AddGameNote(string fixtureId, string comment, int position, Guid? protestId, TimeSpan duration)
    {
        var note = new GameNote(fixtureId, Guid.NewGuid());
        note.PublishEvent(new GameNoteAddedEvent(comment, position, protestId, duration));

        return note;
    }

    public void EditGameNote(Shared.Common.GameNote gameNote)
    {
        PublishEvent(new GameNoteEditedEvent(gameNote.Comment, gameNote.Position));
    }

    public void DeleteGameNote()
    {
        PublishEvent(new GameNoteDeletedEvent());
    }

    private void HandleEvent(GameNoteAddedEvent @event)
    {
        Comment = @event.Comment;
        Position = @event.Position;
    }

    private void HandleEvent(GameNoteEditedEvent @event)
    {
        Comment = @event.Comment;
        Position = @event.Position;
    }

    private void HandleEvent(GameNoteDeletedEvent @event)
    {
        Deleted = true;
    }
}

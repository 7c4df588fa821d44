/*
 * Base for aggregates tied to a fixture. Every event sent through its dispatcher is appended to a
 * pending transaction list, which the repository reads and clears on Store. Replay sends stored
 * events through the same dispatcher with IsReplaying set, so handlers can tell rehydration from
 * new changes.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Domain;

public abstract class AggregateRoot<TAggregateId> : EntityBase<TAggregateId>
{
    private readonly List<Event> _transactionEvents = [];

    protected EventDispatcher EventDispatcher { get; }
    public Event[] TransactionEvents => _transactionEvents.ToArray();

    public string FixtureId { get; }
    protected bool IsReplaying { get; private set; }

    protected AggregateRoot(string fixtureId, TAggregateId id) : base(id)
    {
        FixtureId = fixtureId;
        EventDispatcher = new EventDispatcher();
        EventDispatcher.OnEveryEvent(HandleEventOnSend);
    }

    /// <summary>
    /// An override that skips the base call stops events from reaching TransactionEvents, and so
    /// from being stored.
    /// </summary>
    protected virtual void HandleEventOnSend(Event @event)
    {
        _transactionEvents.Add(@event);
    }

    public void Replay(IEnumerable<Event> events)
    {
        Guard.ArgumentNotNull(events, nameof(events));

        ClearTransactionEvents();
        IsReplaying = true;
        try
        {
            foreach (var evt in events)
            {
                EventDispatcher.Send(this, evt);
            }
        }
        finally
        {
            // Both resets sit in finally, so a handler exception still ends replay mode and
            // discards the replayed events.
            IsReplaying = false;
            ClearTransactionEvents();
        }
    }

    public void ClearTransactionEvents()
    {
        _transactionEvents.Clear();
    }
}

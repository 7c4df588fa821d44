/*
 * Returns an event's correlation id, or a new Guid on each call when the metadata or its id is
 * null.
 */
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Extensions;

public static class EventExtensions
{
    public static Guid GetCorrelationId(this VolleyballEvent @event)
    {
        return @event.Metadata?.CorrelationId ?? Guid.NewGuid();
    }
}

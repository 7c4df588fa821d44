/*
 * Matches the event's exact runtime type against the given types, so subclasses of a listed type
 * do not match.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Football.Hubs.Extensions;

internal static class EventExtensions
{
    public static bool In(this Event @event, params Type[] types)
    {
        var domainEventType = @event.GetType();
        return types.Any(type => domainEventType == type);
    }
}

/*
 * Decides whether a cancel is published for an event: events whose aggregate type name contains
 * Rally or CourtSwitch get none, and the action value is ignored.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Extensions
{
    public static class EventExtensions
    {
        public static bool ShouldPublishCancel(this VolleyballEvent @event, ISharedActionValue value)
        {
            return !@event.AggregateTypeName.Contains("Rally") && !@event.AggregateTypeName.Contains("CourtSwitch");
        }
    }
}

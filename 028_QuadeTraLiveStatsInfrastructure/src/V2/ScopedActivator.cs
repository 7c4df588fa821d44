/*
 * Closes the per-stream scope cache over the V2 subscriber interface, giving V2 resolution its own
 * activator type.
 */
namespace QuadeTra.LiveStats.Infrastructure.V2
{
    using Autofac;
    using QuadeTra.LiveStats.Aggregation.V2;

    public class ScopedActivator : ScopedActivator<IEventStreamSubscriber>
    {
        public ScopedActivator(ILifetimeScope rootLifetimeScope, string defaultEventStreamName) : base(rootLifetimeScope, defaultEventStreamName)
        {
        }
    }
}

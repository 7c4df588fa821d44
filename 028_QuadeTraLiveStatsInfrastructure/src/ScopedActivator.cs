/*
 * Caches one Autofac child lifetime scope per event stream name, built lazily from the root scope
 * on first request. Each child scope is tagged with the stream name and gets the subscriber
 * registered under that name in the root, added as an instance for its interfaces. Services
 * resolved in the scope therefore see that stream's subscriber. The non-generic class fixes the
 * subscriber type.
 */
using Autofac;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using System.Collections.Concurrent;

namespace QuadeTra.LiveStats.Infrastructure
{
    public class ScopedActivator : ScopedActivator<IEventStreamSubscriber>
    {
        public ScopedActivator(ILifetimeScope rootLifetimeScope, string defaultEventStreamName) : base(rootLifetimeScope, defaultEventStreamName)
        {
        }
    }

    public class ScopedActivator<TEventStreamSubscriber> where TEventStreamSubscriber : class
    {
        private readonly ConcurrentDictionary<string, ILifetimeScope> _streamScopes;
        private readonly string _defaultEventStreamName;

        protected ILifetimeScope RootLifetimeScope { get; }

        protected ScopedActivator(ILifetimeScope rootLifetimeScope, string defaultEventStreamName)
        {
            Guard.ArgumentNotNull(rootLifetimeScope, nameof(rootLifetimeScope));
            Guard.ArgumentNotEmptyOrWhiteSpace(defaultEventStreamName, nameof(defaultEventStreamName));

            RootLifetimeScope = rootLifetimeScope;
            _defaultEventStreamName = defaultEventStreamName;

            _streamScopes = new ConcurrentDictionary<string, ILifetimeScope>();
        }

        public ILifetimeScope GetEventStreamScope(string eventStreamName)
        {
            // If no subscriber is registered under the name, BuildNewScope throws and GetOrAdd
            // stores nothing, so the next call tries again.
            return _streamScopes.GetOrAdd(eventStreamName, BuildNewScope);
        }

        public ILifetimeScope GetDefaultEventStreamScope()
        {
            return GetEventStreamScope(_defaultEventStreamName);
        }

        private ILifetimeScope BuildNewScope(string streamName)
        {
            return RootLifetimeScope.BeginLifetimeScope(streamName, builder =>
            {
                var subscriber = RootLifetimeScope.ResolveNamed<TEventStreamSubscriber>(streamName);
                builder.RegisterInstance(subscriber).AsImplementedInterfaces();
            });
        }
    }
}

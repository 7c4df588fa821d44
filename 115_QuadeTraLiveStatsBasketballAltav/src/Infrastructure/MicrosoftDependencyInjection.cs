using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Autofac;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.DataWareHouse;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed;
using Microsoft.AspNet.SignalR.Hubs;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure
{
    /// <summary>
    /// Resolves from the per-stream scopes held by the ScopedActivator registered in the container.
    /// </summary>
    internal static class ScopedActivationExtensions
    {
        /// <summary>
        /// Resolve a dependency which is scoped per data stream/hub (hub-type -> stream-name).
        /// Register your scoped dependencies in the specific data stream scopes on the RootLifetimeScope and not on the each hub type (it's wasteful)
        /// </summary>
        public static object ScopedResolve(this IComponentContext context, Type hubType, Type serviceType)
        {
            return context.Resolve<ScopedActivator>().GetHubScope(hubType).Resolve(serviceType);
        }

        /// <summary>
        /// Resolve a dependency which is scoped per data stream/hub (hub-type -> stream-name).
        /// Register your scoped dependencies in the specific data stream scopes on the RootLifetimeScope and not on the each hub type (it's wasteful)
        /// </summary>
        public static T ScopedResolve<T>(this IComponentContext context, Type hubType)
        {
            return (T)ScopedResolve(context, hubType, typeof(T));
        }

        /// <summary>
        /// Resolve a dependency directly from a specific data stream (stream name)
        /// </summary>
        public static T ScopedResolve<T>(this IComponentContext context, string eventStreamSubscribedName)
        {
            return context.Resolve<ScopedActivator>().GetEventStreamScope(eventStreamSubscribedName).Resolve<T>();
        }
    }

    /// <summary>
    /// SignalR hub activator that resolves every hub from a child scope shared by all hubs of the
    /// same data stream. Per-scope registrations are shared within a stream and kept apart across
    /// streams.
    /// </summary>
    internal class ScopedActivator : IHubActivator
    {
        private const string DefaultStreamName = "UiStream";
        /// <summary>
        /// Hubs missing from this map fall back to the UI stream. Every stream name here must also
        /// be registered as a named IEventStreamSubscriber, or building that stream's scope fails.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, string> HubStreams = new ConcurrentDictionary<Type, string>(new Dictionary<Type, string>
        {
            { typeof(TvFeedHub), "TvFeedStream" },
            { typeof(DataWareHouseHub), "DwhStream" },
            { typeof(ReportingHub), "ReportingStream" },
            { typeof(MatchHub), DefaultStreamName },
            { typeof(ExistingGamesHub), DefaultStreamName },
            { typeof(GameSetupHub), DefaultStreamName },
        });

        /// <summary>
        /// Each stream name gets one scope, kept for the lifetime of this activator.
        /// </summary>
        private readonly ConcurrentDictionary<string, ILifetimeScope> streamScopes;
        private readonly ILifetimeScope rootLifetimeScope;

        public ScopedActivator(ILifetimeScope rootLifetimeScope)
        {
            this.rootLifetimeScope = rootLifetimeScope;
            streamScopes = new ConcurrentDictionary<string, ILifetimeScope>();
        }

        public IHub Create(HubDescriptor descriptor)
        {
            // Yields null if the resolved component is not an IHub.
            return GetHubScope(descriptor.HubType).Resolve(descriptor.HubType) as IHub;
        }

        public ILifetimeScope GetEventStreamScope(string eventStreamName)
        {
            // Under concurrent first access the factory may run more than once, but only one scope
            // is stored and returned to every caller.
            return streamScopes.GetOrAdd(eventStreamName, BuildNewScope);
        }

        public ILifetimeScope GetHubScope(Type hubType)
        {
            if (!HubStreams.TryGetValue(hubType, out var streamName))
            {
                streamName = DefaultStreamName;
            }
            return GetEventStreamScope(streamName);
        }

        private ILifetimeScope BuildNewScope(string streamName)
        {
            return rootLifetimeScope.BeginLifetimeScope(streamName, builder =>
            {
                // The root singleton for this stream is registered again in the child scope.
                // Anything there asking for an unnamed IEventStreamSubscriber then gets this
                // stream's subscriber. The scope is tagged with the stream name.
                var subscriber = rootLifetimeScope.ResolveNamed<IEventStreamSubscriber>(streamName);
                builder.RegisterInstance(subscriber);
            });
        }
    }
}

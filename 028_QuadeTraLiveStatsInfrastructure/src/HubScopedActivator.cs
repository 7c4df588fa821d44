/*
 * Creates SignalR hubs from the lifetime scope of the event stream mapped to each hub type, so
 * hubs share that stream's scoped services. Hub types missing from the map use the default
 * stream's scope.
 */
using System;
using System.Collections.Generic;
using Autofac;
using QuadeTra.LiveStats.DataContracts;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Infrastructure
{
    public class HubScopedActivator<THub> : IHubActivator<THub> where THub : Hub
    {
        private readonly ScopedActivator _scopedActivator;
        private readonly Dictionary<Type, string> _hubToEventStreamNameMap;

        public HubScopedActivator(ScopedActivator scopedActivator, IDictionary<Type, string> hubToEventStreamNameMap)
        {
            _scopedActivator = scopedActivator;
            // Copying the map means later changes to the caller's dictionary don't alter routing.
            _hubToEventStreamNameMap = new Dictionary<Type, string>(hubToEventStreamNameMap);
        }

        public ILifetimeScope GetHubScope(Type hubType)
        {
            if (!_hubToEventStreamNameMap.TryGetValue(hubType, out string eventStreamName))
            {
                return _scopedActivator.GetDefaultEventStreamScope();
            }

            return _scopedActivator.GetEventStreamScope(eventStreamName);
        }

        /// <summary>
        /// Returns null when the stream scope has no registration for the hub. Release does
        /// nothing, so hubs stay owned by the cached scope.
        /// </summary>
        public THub Create()
        {
            var hubType = typeof(THub);
            var eventStreamScope = GetHubScope(hubType);

            if (eventStreamScope.IsRegistered(hubType))
            {
                return eventStreamScope.Resolve<THub>();
            }

            return null;
        }
        public virtual void Release(THub hub) { }
    }
}

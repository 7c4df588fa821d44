/*
 * Resolves services from a per-event-stream child scope instead of from the calling context. Each
 * overload first resolves an activator from the context, then asks it for a stream scope and
 * resolves the service there. The stream is either the default one, the one mapped to a hub type,
 * or one named by the caller.
 */
using Autofac;
using QuadeTra.LiveStats.Aggregation;
using Microsoft.AspNetCore.SignalR;
using System;

namespace QuadeTra.LiveStats.Infrastructure
{
    public static class ScopedActivationExtensions
    {
        public static TService ScopedResolve<TService> (this IComponentContext context)
        {
            var activator = context.Resolve<ScopedActivator>();
            return activator.GetDefaultEventStreamScope().Resolve<TService>();
        }

        public static object ScopedResolve(this IComponentContext context, Type serviceType)
        {
            var activator = context.Resolve<ScopedActivator>();
            return activator.GetDefaultEventStreamScope().Resolve(serviceType);
        }

        public static TService ScopedResolve<TService, THub>(this IComponentContext context) where THub : Hub
        {
            // Needs HubScopedActivator<THub> registered for this exact hub type. Unmapped hubs
            // fall back to the default stream scope.
            var activator = context.Resolve<HubScopedActivator<THub>>();
            return activator.GetHubScope(typeof(THub)).Resolve<TService>();
        }

        public static object ScopedResolve<THub>(this IComponentContext context, Type serviceType) where THub : Hub
        {
            var activator = context.Resolve<HubScopedActivator<THub>>();
            return activator.GetHubScope(typeof(THub)).Resolve(serviceType);
        }

        /// <summary>
        /// Calls with the same name reach the same cached scope, so per-scope services are shared
        /// by every caller of that stream.
        /// </summary>
        public static T ScopedResolve<T> (this IComponentContext context, string eventStreamSubscribedName)
        {
            var activator = context.Resolve<ScopedActivator>();
            return activator.GetEventStreamScope(eventStreamSubscribedName).Resolve<T>();
        }

        public static object ScopedResolve(this IComponentContext context, Type serviceType, string eventStreamSubscribedName)
        {
            var activator = context.Resolve<ScopedActivator>();
            return activator.GetEventStreamScope(eventStreamSubscribedName).Resolve(serviceType);
        }
    }
}

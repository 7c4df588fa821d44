/*
 * Mirrors the non-V2 scoped resolution for the V2 activator. Each overload resolves the V2
 * ScopedActivator from the context and resolves the service in the default stream scope or in a
 * named stream's scope. There are no hub-based overloads here.
 */
using Autofac;
using QuadeTra.LiveStats.Aggregation.V2;
using Microsoft.AspNetCore.SignalR;
using System;

namespace QuadeTra.LiveStats.Infrastructure.V2
{
    public static class ScopedActivationExtensions
    {
        public static TService ScopedResolve<TService>(this IComponentContext context)
        {
            var activator = context.Resolve<ScopedActivator>();
            return activator.GetDefaultEventStreamScope().Resolve<TService>();
        }

        public static object ScopedResolve(this IComponentContext context, Type serviceType)
        {
            var activator = context.Resolve<ScopedActivator>();
            return activator.GetDefaultEventStreamScope().Resolve(serviceType);
        }

        /// <summary>
        /// Inside this namespace the unqualified name ScopedActivator binds to the V2 class, whose
        /// scopes carry V2 subscribers.
        /// </summary>
        public static T ScopedResolve<T>(this IComponentContext context, string eventStreamSubscribedName)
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

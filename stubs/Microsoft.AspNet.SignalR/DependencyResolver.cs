// Replacement of Microsoft.AspNet.SignalR 2's dependency resolver (not served by any registry). The
// default resolver holds the hub pipeline and the hub activator; a derived resolver (such as Autofac's)
// asks its container first and falls back to these.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR
{
    public interface IDependencyResolver : IDisposable
    {
        object GetService(Type serviceType);

        IEnumerable<object> GetServices(Type serviceType);

        void Register(Type serviceType, Func<object> activator);
    }

    public class DefaultDependencyResolver : IDependencyResolver
    {
        private readonly Dictionary<Type, Func<object>> activators = new Dictionary<Type, Func<object>>();

        /// <summary>
        /// Registers only the hub pipeline and hub activator, unlike SignalR 2's resolver, which
        /// also registers its other default services, such as the message bus and JSON serializer.
        /// </summary>
        public DefaultDependencyResolver()
        {
            var pipeline = new HubPipeline();
            var hubActivator = new DefaultHubActivator(this);
            Register(typeof(IHubPipeline), () => pipeline);
            Register(typeof(IHubActivator), () => hubActivator);
        }

        public virtual object GetService(Type serviceType)
        {
            return activators.TryGetValue(serviceType, out var activator) ? activator() : null;
        }

        public virtual IEnumerable<object> GetServices(Type serviceType)
        {
            var service = GetService(serviceType);
            return service == null ? Enumerable.Empty<object>() : new[] { service };
        }

        public virtual void Register(Type serviceType, Func<object> activator)
        {
            activators[serviceType] = activator;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public static class DependencyResolverExtensions
    {
        public static T Resolve<T>(this IDependencyResolver resolver)
        {
            return (T)resolver.GetService(typeof(T));
        }
    }
}

// Replacement of Autofac.SignalR's AutofacDependencyResolver (not served by any registry): SignalR 2
// services come from the lifetime scope first and from SignalR's defaults otherwise. The hubs it lists
// for MapSignalR are the hub classes registered in the scope, SignalR 2 hubs and ASP.NET Core hubs alike.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;

namespace Autofac.Integration.SignalR
{
    public class AutofacDependencyResolver : DefaultDependencyResolver
    {
        public AutofacDependencyResolver(ILifetimeScope lifetimeScope)
        {
            LifetimeScope = lifetimeScope;
            var hubs = new RegisteredHubs(lifetimeScope);
            Register(typeof(IHubDescriptorProvider), () => hubs);
        }

        public ILifetimeScope LifetimeScope { get; }

        public override object GetService(Type serviceType)
        {
            return LifetimeScope.ResolveOptional(serviceType) ?? base.GetService(serviceType);
        }

        public override IEnumerable<object> GetServices(Type serviceType)
        {
            var instances = ((IEnumerable<object>)LifetimeScope.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType))).ToArray();
            return instances.Any() ? instances : base.GetServices(serviceType);
        }

        private sealed class RegisteredHubs : IHubDescriptorProvider
        {
            private readonly ILifetimeScope lifetimeScope;

            public RegisteredHubs(ILifetimeScope lifetimeScope)
            {
                this.lifetimeScope = lifetimeScope;
            }

            public IList<HubDescriptor> GetHubs()
            {
                return lifetimeScope.ComponentRegistry.Registrations
                    .Select(registration => registration.Activator.LimitType)
                    .Where(type => type.IsClass && !type.IsAbstract
                                   && (typeof(IHub).IsAssignableFrom(type) || typeof(Microsoft.AspNetCore.SignalR.Hub).IsAssignableFrom(type)))
                    .Distinct()
                    .Select(type => new HubDescriptor { Name = type.Name, HubType = type })
                    .ToList();
            }
        }
    }
}

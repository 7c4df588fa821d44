// Replacement of Microsoft.AspNet.SignalR 2's hub descriptors and hub activator (not served by any
// registry). The default activator takes the hub from the dependency resolver, or else builds it with its
// parameterless constructor.
using System;
using System.Collections.Generic;

namespace Microsoft.AspNet.SignalR.Hubs
{
    public class HubDescriptor
    {
        public string Name { get; set; }

        public Type HubType { get; set; }
    }

    public class MethodDescriptor
    {
        public string Name { get; set; }

        public Type ReturnType { get; set; }

        public HubDescriptor Hub { get; set; }

        public IList<ParameterDescriptor> Parameters { get; set; }
    }

    public class ParameterDescriptor
    {
        public string Name { get; set; }

        public Type ParameterType { get; set; }
    }

    public interface IHubDescriptorProvider
    {
        IList<HubDescriptor> GetHubs();
    }

    public interface IHubActivator
    {
        IHub Create(HubDescriptor descriptor);
    }

    internal sealed class DefaultHubActivator : IHubActivator
    {
        private readonly IDependencyResolver resolver;

        public DefaultHubActivator(IDependencyResolver resolver)
        {
            this.resolver = resolver;
        }

        public IHub Create(HubDescriptor descriptor)
        {
            return (resolver.GetService(descriptor.HubType) ?? Activator.CreateInstance(descriptor.HubType)) as IHub;
        }
    }
}

// Replacement of Autofac.SignalR's RegisterHubs (not served by any registry): every SignalR 2 hub class of
// the assemblies, owned by SignalR, which disposes each hub after its call.
using System.Reflection;
using Autofac.Builder;
using Autofac.Features.Scanning;
using Microsoft.AspNet.SignalR.Hubs;

namespace Autofac.Integration.SignalR
{
    public static class RegistrationExtensions
    {
        public static IRegistrationBuilder<object, ScanningActivatorData, DynamicRegistrationStyle> RegisterHubs(
            this ContainerBuilder builder, params Assembly[] assemblies)
        {
            return builder.RegisterAssemblyTypes(assemblies)
                .Where(type => typeof(IHub).IsAssignableFrom(type))
                .ExternallyOwned();
        }
    }
}

// Part of the replacement of Microsoft.AspNet.SignalR 2 (not served by any registry): MapSignalR maps
// every hub that the configuration's resolver lists (IHubDescriptorProvider) at /hubs/<hub name> on the
// ASP.NET Core host: an ASP.NET Core hub as it is, a SignalR 2 hub through the HubBridge built for it.
// Messages are JSON written by Json.NET with its default settings, as SignalR 2 wrote them.
using System;
using System.Linq;
using System.Reflection;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hosting;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNet.SignalR.Infrastructure;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Serialization;

namespace Owin
{
    public static class OwinExtensions
    {
        private static readonly MethodInfo MapHub = typeof(HubEndpointRouteBuilderExtensions).GetMethods()
            .Single(m => m.Name == nameof(HubEndpointRouteBuilderExtensions.MapHub) && m.GetParameters().Length == 3
                         && m.GetParameters()[2].ParameterType == typeof(Action<HttpConnectionDispatcherOptions>));

        public static IAppBuilder MapSignalR(this IAppBuilder builder, HubConfiguration configuration)
        {
            var resolver = configuration.Resolver;
            var hubs = resolver.Resolve<IHubDescriptorProvider>()?.GetHubs().ToList() ?? new System.Collections.Generic.List<HubDescriptor>();
            var settings = GlobalHost.Configuration;

            return builder
                .ConfigureHost(host =>
                {
                    host.Services.AddSingleton(resolver);
                    host.Services.AddSignalR(options =>
                        {
                            options.EnableDetailedErrors = configuration.EnableDetailedErrors;
                            // SignalR 2 binds every hub method argument from the message, none from the container.
                            options.DisableImplicitFromServicesParameters = true;
                            options.KeepAliveInterval = settings.KeepAlive ?? options.KeepAliveInterval;
                            options.MaximumReceiveMessageSize = settings.MaxIncomingWebSocketMessageSize;
                            options.AddFilter(new HubPipelineFilter((HubPipeline)resolver.Resolve<IHubPipeline>()));
                        })
                        .AddNewtonsoftJsonProtocol(options => options.PayloadSerializerSettings.ContractResolver = new DefaultContractResolver());
                })
                .ConfigureApp(app =>
                {
                    foreach (var hub in hubs)
                    {
                        var hubType = typeof(IHub).IsAssignableFrom(hub.HubType) ? HubBridges.BridgeFor(hub.HubType) : hub.HubType;
                        Action<HttpConnectionDispatcherOptions> connectionOptions = options => options.LongPolling.PollTimeout = settings.ConnectionTimeout;
                        MapHub.MakeGenericMethod(hubType).Invoke(null, new object[] { app, "/hubs/" + hub.Name, connectionOptions });
                    }

                    ((ConnectionManager)GlobalHost.ConnectionManager).Services = app.Services;
                });
        }
    }
}

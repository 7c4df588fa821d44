// Replacement of Microsoft.AspNet.SignalR 2's GlobalHost, HubConfiguration and host settings (not served
// by any registry). MapSignalR reads the settings when the host starts: KeepAlive becomes ASP.NET Core's
// keep-alive interval, ConnectionTimeout the long-polling timeout and MaxIncomingWebSocketMessageSize the
// largest message a client may send (null: no limit).
using System;
using Microsoft.AspNet.SignalR.Configuration;
using Microsoft.AspNet.SignalR.Infrastructure;

namespace Microsoft.AspNet.SignalR
{
    public static class GlobalHost
    {
        public static IDependencyResolver DependencyResolver { get; set; } = new DefaultDependencyResolver();

        public static IConfigurationManager Configuration { get; } = new ConfigurationManager();

        public static IConnectionManager ConnectionManager { get; } = new ConnectionManager();
    }

    public class HubConfiguration
    {
        public bool EnableDetailedErrors { get; set; }

        public bool EnableJavaScriptProxies { get; set; } = true;

        public IDependencyResolver Resolver { get; set; } = GlobalHost.DependencyResolver;
    }
}

namespace Microsoft.AspNet.SignalR.Configuration
{
    public interface IConfigurationManager
    {
        TimeSpan ConnectionTimeout { get; set; }

        TimeSpan? KeepAlive { get; set; }

        int? MaxIncomingWebSocketMessageSize { get; set; }
    }

    internal sealed class ConfigurationManager : IConfigurationManager
    {
        public TimeSpan ConnectionTimeout { get; set; } = TimeSpan.FromSeconds(110);

        public TimeSpan? KeepAlive { get; set; } = TimeSpan.FromSeconds(10);

        public int? MaxIncomingWebSocketMessageSize { get; set; } = 64 * 1024;
    }
}

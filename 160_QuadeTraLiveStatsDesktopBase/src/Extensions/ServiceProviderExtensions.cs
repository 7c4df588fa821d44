using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.DesktopBase.Extensions
{
    /// <summary>
    /// Helpers for configuring the SignalR server builder.
    /// </summary>
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// Adds configuration to SignalR server options.
        /// https://docs.microsoft.com/en-us/dotnet/api/microsoft.aspnetcore.signalr.signalrserveroptions?view=aspnetcore-6.0
        /// </summary>
        /// <param name="signalRServerBuilder">Signal r server builder</param>
        /// <param name="action">Action to configure options</param>
        /// <returns><see cref="ISignalRServerBuilder"/></returns>
        public static ISignalRServerBuilder AddHubsOptions(this ISignalRServerBuilder signalRServerBuilder, System.Action<ISignalRServerBuilder> action)
        {
            // The action runs at once and on the same builder, so its changes apply before the
            // builder is returned.
            action(signalRServerBuilder);
            // Returning the same builder lets callers keep chaining SignalR configuration calls.
            return signalRServerBuilder;
        }
    }
}

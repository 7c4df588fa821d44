/*
 * Binds Kestrel to the given port on every network interface or on localhost only, depending on
 * the flag.
 */
using Microsoft.AspNetCore.Server.Kestrel.Core;

namespace QuadeTra.LiveStats.DesktopBase
{
    internal static class KestrelListenConfigurator
    {
        public static void Configure(KestrelServerOptions options, int port, bool isBindingOnAnyNetworkInterfaceEnabled)
        {
            if (isBindingOnAnyNetworkInterfaceEnabled)
                options.ListenAnyIP(port);
            else
                options.ListenLocalhost(port);
        }
    }
}

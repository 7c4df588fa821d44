/*
 * Picks a TCP port for a local listener. The requested port is kept if nothing uses it; otherwise
 * the operating system is asked for an unused one.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure
{
    internal static class TcpPortResolver
    {
        public static int ResolveFreePort(int port)
        {
            if (!IsPortAvailable(port))
            {
                port = GetNextFreePort();
            }

            return port;
        }

        /// <summary>
        /// A port counts as free only if no active listener or connection uses it and a loopback
        /// listener can actually bind it. The trial bind catches cases the lists miss, and any
        /// exception counts as taken.
        /// </summary>
        private static bool IsPortAvailable(int port)
        {
            IPGlobalProperties ipGlobalProperies = IPGlobalProperties.GetIPGlobalProperties();

            if (ipGlobalProperies.GetActiveTcpListeners().Any(p => p.Port == port))
            {
                return false;
            }

            if (ipGlobalProperies.GetActiveTcpConnections().Any(p => p.LocalEndPoint.Port == port))
            {
                return false;
            }

            TcpListener tcpListener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                tcpListener.Start();
                tcpListener.Stop();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static int GetNextFreePort()
        {
            // Port 0 makes the OS choose an unused port, which is read back from the bound
            // endpoint before the listener is stopped. On failure 0 is returned, and
            // ResolveFreePort passes it on unchanged.
            TcpListener tcpListener = new TcpListener(IPAddress.Loopback, 0);
            try
            {
                tcpListener.Start();
                var port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
                tcpListener.Stop();
                return port;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}

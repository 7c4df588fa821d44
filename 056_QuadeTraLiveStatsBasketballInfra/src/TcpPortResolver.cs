/*
 * Picks a TCP port: the preferred one if it passes the availability checks, otherwise one that the
 * operating system hands out. A port counts as available only if no active listener or connection
 * uses it locally and a loopback listener can bind to it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public static class TcpPortResolver
    {
        public static int ResolveFreePort(int preferredPort)
        {
            var resolvedPort = preferredPort;

            if (!IsPortAvailable(resolvedPort))
            {
                // If the fallback also fails, GetNextFreePort returns 0, and that 0 is what the
                // caller receives.
                resolvedPort = GetNextFreePort();
            }

            return resolvedPort;
        }

        public static bool IsPortAvailable(int port)
        {
            var properties = IPGlobalProperties.GetIPGlobalProperties();
            
            // Check all Active TCP Listeners first
            var activeTcpListeners = properties.GetActiveTcpListeners();
            if (activeTcpListeners.Any(p => p.Port == port))
            {
                return false;
            }

            // Check all Active TCP connections next
            var activeTcpConnections = properties.GetActiveTcpConnections();
            if (activeTcpConnections.Any(p => p.LocalEndPoint.Port == port))
            {
                return false;
            }

            // Check whether the port can be reserved
            var tcpListener = new TcpListener(IPAddress.Loopback, port);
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
            // Port 0 asks the operating system for any free port, and the chosen port is read back
            // from the bound endpoint.
            var tcpListener = new TcpListener(IPAddress.Loopback, 0);
            int userPort;

            try
            {
                tcpListener.Start();
                userPort = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
                tcpListener.Stop();
            }
            catch (Exception)
            {
                // A return of 0 means no port could be obtained.
                return 0;
            }

            return userPort;
        }
    }
}

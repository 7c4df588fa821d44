/*
 * Picks a usable TCP port: the requested one if nothing listens on it, no active connection uses
 * it locally and it binds on loopback; otherwise one the operating system assigns.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace QuadeTra.LiveStats.Infrastructure.Networking
{
    public static class TcpPortResolver
    {
        public static int ResolveFreePort(int port)
        {
            if (!IsPortAvailable(port))
            {
                port = GetNextFreePort();
            }

            return port;
        }

        public static bool IsPortAvailable(int port) {
            var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            if (ipGlobalProperties.GetActiveTcpListeners().Any(p => p.Port == port)) {
                return false;
            }

            if (ipGlobalProperties.GetActiveTcpConnections().Any(p => p.LocalEndPoint.Port == port)) {
                return false;
            }

            // Binding is tried only on the loopback address, and any exception from Start counts
            // as unavailable.
            var tcpListener = new TcpListener(IPAddress.Loopback, port);
            try {
                tcpListener.Start();
                tcpListener.Stop();
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        private static int GetNextFreePort() {
            // Binding to port 0 lets the operating system choose a free port; the listener stops
            // at once, and 0 is returned if binding fails.
            var tcpListener = new TcpListener(IPAddress.Loopback, 0);
            try {
                tcpListener.Start();
                var port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
                tcpListener.Stop();
                return port;
            } catch(Exception) {
                return 0;
            }
        }
    }
}

/*
 * Picks a TCP port for a local listener: the preferred port if it looks free, otherwise one the
 * operating system hands out.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public static class TcpPortResolver
    {
        public static int ResolveFreePort(int preferredPort)
        {
            var resolvedProt = preferredPort;
            // If the preferred port is taken, for example by an existing listener on 5000, the
            // result is whatever port the OS assigns, or 0 if that fails.
            if (!IsPortAvailable(resolvedProt))
            {
                resolvedProt = GetNextFreePort();
            }

            return resolvedProt;
        }

        private static bool IsPortAvailable(int port)
        {
            var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

            if (ipGlobalProperties.GetActiveTcpListeners().Any(p => p.Port == port))
            {
                return false;
            }

            if (ipGlobalProperties.GetActiveTcpConnections().Any(p => p.LocalEndPoint.Port == port))
            {
                return false;
            }

            // The listener and connection tables may not show every port in use, so a trial bind
            // on loopback makes the final decision; any bind error counts as unavailable.
            var netTcpListener = new TcpListener(IPAddress.Loopback, port);

            try
            {
                netTcpListener.Start();
                netTcpListener.Stop();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        private static int GetNextFreePort()
        {
            // Binding port 0 makes the OS choose a free port, which is read back from
            // LocalEndpoint before the listener is stopped.
            var tmpListener = new TcpListener(IPAddress.Loopback, 0);
            int nextSocket;
            try
            {
                tmpListener.Start();
                nextSocket = ((IPEndPoint)tmpListener.LocalEndpoint).Port;
                tmpListener.Stop();
            }
            catch (Exception)
            {
                return 0;
            }

            return nextSocket;
        }
    }
}

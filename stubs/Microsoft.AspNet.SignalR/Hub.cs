// Replacement of Microsoft.AspNet.SignalR 2's Hub, Hub<T> and HubException (not served by any registry).
// A hub instance serves one call: the ASP.NET Core hub that carries the call gives it the caller's
// Context and Clients and disposes it afterwards. A HubException's message reaches the calling client.
using System;
using Microsoft.AspNet.SignalR.Hubs;

namespace Microsoft.AspNet.SignalR
{
    public abstract class Hub : IHub
    {
        public HubCallerContext Context { get; set; }

        internal virtual void AttachClients(Microsoft.AspNetCore.SignalR.IHubCallerClients clients)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public abstract class Hub<T> : Hub where T : class
    {
        public IHubCallerConnectionContext<T> Clients { get; set; }

        internal override void AttachClients(Microsoft.AspNetCore.SignalR.IHubCallerClients clients)
        {
            Clients = new HubConnectionContext<T>(clients);
        }
    }

    public class HubException : Microsoft.AspNetCore.SignalR.HubException
    {
        public HubException(string message) : base(message)
        {
        }
    }
}

/*
 * Base for classes that push messages to all clients of hub THub from outside a hub call. The hub
 * context is fetched from the global connection manager on every access. A broadcast that hits a
 * disposed object is dropped silently instead of throwing to the caller.
 */
using QuadeTra.LiveStats.Basketball.Hubs.SignalR;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.SignalR
{
  public abstract class HubBroadcaster<THub, THubClient> where THub : Hub where THubClient : class
  {
    protected IHubContext<THubClient> Context => GlobalHost.ConnectionManager.GetHubContext<THub, THubClient>();

    protected IHubConnectionContext<THubClient> Clients => this.Context.Clients;

    protected void CallOnClients(Action<THubClient> action) => HubBroadcaster<THub, THubClient>.DoCallOnClients(this.Clients.All, action);

    private static void DoCallOnClients(THubClient clients, Action<THubClient> action)
    {
      try
      {
        action(clients);
      }
      catch (ObjectDisposedException ex)
      {
      }
    }
  }
}

/*
 * Builds football clients by attaching the parameters behaviour and the ping behaviour before
 * calling StartListening. The parameters timeout therefore starts counting at registration,
 * slightly before reading begins.
 */
using System.Net.Sockets;
using QuadeTra.LiveStats.Football.InVenueFeed.Clients.Behaviours;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Clients.Behaviours;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.Utils.Extensions;
using System;

namespace QuadeTra.LiveStats.Football.InVenueFeed.Clients
{
  public class InVenueFeedClientFactory : IInVenueFeedClientFactory
  {
    private readonly IMessageSerializer messageSerializer;
    /// <summary>
    /// Fixed intervals of 2 and 10 seconds, passed to every ping behaviour.
    /// </summary>
    private readonly TimeSpan pollInterval = 2.Seconds();
    private readonly TimeSpan pingInterval = 10.Seconds();

    public InVenueFeedClientFactory(IMessageSerializer messageSerializer)
    {
      this.messageSerializer = messageSerializer;
    }

    public IInVenueFeedClient CreateInVenueFeedClient(Socket socket)
    {
      var newClient = new InVenueFeedClient(socket, messageSerializer);
      new InVenueFeedParametersBehaviour().RegisterBehaviourHandlers((IInVenueFeedClient) newClient);
      new InVenueFeedPingBehaviour(pollInterval, pingInterval).RegisterBehaviourHandlers((IInVenueFeedClient)newClient);
      newClient.StartListening();
      return newClient;
    }
  }
}

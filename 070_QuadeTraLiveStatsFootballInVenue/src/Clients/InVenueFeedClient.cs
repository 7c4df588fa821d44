/*
 * Football feed client over an already connected socket, holding per-connection state that
 * behaviours fill in. Assigning SubscribedMessageTypes logs the new types and raises a change
 * event, and handler exceptions are logged rather than thrown. Reading from the socket starts only
 * when StartListening is called.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.Clients
{
  public class InVenueFeedClient : InVenueFeedClientBase, IFootballInVenueFeedClient
  {
    private ReadOnlySet<MessageType> subscribedMessageTypes = new ReadOnlySet<MessageType>();
    private static readonly ILogger Logger = LoggerManager.GetLogger<InVenueFeedClient>();

    internal InVenueFeedClient(Socket connectedClientSocket, IMessageSerializer serializer) : base(connectedClientSocket, serializer, false)
    {
      // This check runs after the base constructor has already received the socket.
      if (!connectedClientSocket.Connected)
      {
        throw new ArgumentException("Socket is not connected", nameof(connectedClientSocket));
      }
    }

    /// <summary>
    /// The finalizer also calls Dispose.
    /// </summary>
    ~InVenueFeedClient()
    {
      Dispose();
    }

    public override string ToString()
    {
      return $"{RemoteIp}:{RemotePort}";
    }

    /// <summary>
    /// Stays null until a parameters message sets it.
    /// </summary>
    public int? LastSequenceId { get; set; }
    public event EventHandler SubscribedMessageTypesChanged;

    public ReadOnlySet<MessageType> SubscribedMessageTypes
    {
      get => subscribedMessageTypes;
      set
      {
        subscribedMessageTypes = value;
        // A null value skips the Aggregate; otherwise the list ends with a comma, as in
        // "Setup,Teams,".
        Logger.Debug($"Setting subscribed message types: {value?.Aggregate("", (accumulator, t) => accumulator + t + ",")} for client: {this}");
        InvokeSubscribedMessageTypesChanged();
      }
    }

    private void InvokeSubscribedMessageTypesChanged()
    {
      // Catching here keeps a failing listener from throwing out of the setter into the parameters
      // handler.
      try
      {
        SubscribedMessageTypesChanged?.Invoke(this, new InVenueFeedClientEventArgs(this));
      }
      catch (Exception ex)
      {
        Logger.Error(ex, $"Exception when invoking SubscribedMessageTypesChanged event, client:{RemoteIp}:{RemotePort}");
      }
    }

    /// <summary>
    /// Starts reading the socket; the factory calls it once the behaviours are registered, so no
    /// message arrives before its handler.
    /// </summary>
    internal void StartListening() => StartReceiveTask(string.Empty);

    public bool PlayByPlayOnConnectPending { get; set; }
    public bool DomainEventsOnly { get; set; }
  }
}

/*
 * A feed client that sends one optional message as soon as its socket connects, before the base
 * class starts reading. With no request, it connects and only listens.
 */
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients {
  public class FeedClientWithRequest : InVenueFeedClientBase {
    private readonly MessageBase initialRequest;

    public FeedClientWithRequest(IInputConnectionProvider inputConnectionProvider, IMessageSerializer messageSerializer,
                                 MessageBase initialRequest) : base(inputConnectionProvider, messageSerializer) {
      this.initialRequest = initialRequest;
    }

    protected override void OnSocketConnected() {
      // A null request is allowed and only skips the send.
      if (this.initialRequest == null)
        return;
      this.Logger.Debug("Sending request message...");
      // This runs after every successful connect, so the same request is sent again after each
      // reconnect.
      this.SendToFeed(initialRequest);
    }
  }
}

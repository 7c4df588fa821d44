/*
 * Lets consumers subscribe to deserialized feed messages without depending on the concrete client
 * type.
 */
using System;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients {
  public interface IFeedClientMessageRetriever {
    event EventHandler<MessageBase> MessageReceived;
  }
}

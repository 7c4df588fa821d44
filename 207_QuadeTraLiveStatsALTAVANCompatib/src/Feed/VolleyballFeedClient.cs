using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Domain.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed
{
    /// <summary>
    /// This class is an input feed client of the Volleyball sport.
    /// Inherits InVenueFeedClientBase class to create and receive message from the feed
    /// </summary>
    public class VolleyballFeedClient : InVenueFeedClientBase
    {
        /// <summary>
        /// Wires the base client to volleyball input connections and the volleyball serializer, so
        /// only contracts in this assembly are recognised.
        /// </summary>
        public VolleyballFeedClient(InputConnectionRepository inputConnectionRepository) :
            base(new InputConnectionServiceBySport(inputConnectionRepository, SportType.Volleyball),
                new VolleyballMessageSerializer())
        {
        }

        /// <summary>
        /// Runs on each socket connect, so a reconnect asks for the message kinds again.
        /// </summary>
        protected override void OnSocketConnected()
        {
            Logger.Debug("Sending connection parameters...");
            // FromMessageId 0 asks for messages from the first one; Types lists the kinds wanted,
            // so a kind left out of this list is never received.
            SendToFeed(new ParametersMessage()
            {
                FromMessageId = 0,
                Types = "st,se,mi,te,of,su,box,pbp,sd,sc,cs",
            });
        }
    }
}

/*
 * Bundles the listener state with the array of connected clients into the one status reply sent to
 * SignalR callers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.InVenueFeed.DataContracts
{
    [DataContract]
    public class InVenueFeedStatusViewModel
    {
        [DataMember(IsRequired = true, Name = "listener")]
        public InVenueFeedListenerViewModel Listener { get; set; }

        [DataMember(IsRequired = true, Name = "clients")]
        public InVenueFeedClientViewModel[] Clients { get; set; }
    }
}

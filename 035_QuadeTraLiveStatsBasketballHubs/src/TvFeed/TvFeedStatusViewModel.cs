/*
 * Serializable TV feed status pairing the listener's state with one view model per connected
 * client.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.TvFeed
{
    [DataContract]
    public class TvFeedStatusViewModel
    {
        [DataMember(IsRequired = true, Name = "listener")]
        public TvFeedListenerViewModel Listener { get; set; }

        [DataMember(IsRequired = true, Name = "clients")]
        public TvFeedClientViewModel[] Clients { get; set; }
    }
}

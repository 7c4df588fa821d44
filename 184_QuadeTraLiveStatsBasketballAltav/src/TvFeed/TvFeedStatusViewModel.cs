/*
 * Data contract that pairs the TV feed listener state with the array of connected clients as a
 * single status snapshot.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed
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

/*
 * Lists the feed types for data contract serialization; the members take implicit values 0 through
 * 5 in declared order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Models
{
    [DataContract]
    public enum FeedType
    {
        [EnumMember]
        RemoteDataStore,
        [EnumMember]
        StatsEngine,
        [EnumMember]
        RemoteDataPublisher,
        [EnumMember]
        Heartbeat,
        [EnumMember]
        DataPlatform,
        [EnumMember]
        LiveStream
    }
}

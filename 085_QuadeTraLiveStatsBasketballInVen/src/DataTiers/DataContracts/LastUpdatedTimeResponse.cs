/*
 * Holds the last-update endpoint's JSON body as a tick count.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.DataContracts;

[DataContract]
internal class LastUpdatedTimeResponse
{
    [DataMember(Name = "lastUpdatedTimeTicks")]
    public long LastUpdatedTimeTicks { get; set; }
}

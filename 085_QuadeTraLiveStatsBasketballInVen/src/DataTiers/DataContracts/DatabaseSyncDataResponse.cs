/*
 * Holds the sync endpoint's JSON body as a list of licences.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.DataContracts;

[DataContract]
internal class DatabaseSyncDataResponse
{
    [DataMember(Name = "licences")]
    public SyncLicenceDto[] Licences { get; set; }
}

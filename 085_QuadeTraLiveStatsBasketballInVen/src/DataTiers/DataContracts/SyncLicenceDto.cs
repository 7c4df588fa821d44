/*
 * Holds one licence row from the sync endpoint: id, API key hash, numeric access levels and row
 * hash.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers.DataContracts;

[DataContract]
internal class SyncLicenceDto
{
    [DataMember(Name = "id")]
    public Guid Id { get; set; }
    [DataMember(Name = "apiKeyHash")]
    public string ApiKeyHash { get; set; }
    [DataMember(Name = "accessLevel")]
    public int[] AccessLevel { get; set; }
    [DataMember(Name = "rowHash")]
    public string RowHash { get; set; }
}

/*
 * V2 venue record: the V1 fields with EntityId swapped for an Id property that starts as a new
 * instance.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public class Venue
{
    [DataMember(Name = "name")]
    public EntityName Name { get; set; }

    [DataMember(Name = "code")]
    public EntityName Code { get; set; }

    [DataMember(Name = "nickName")]
    public EntityName NickName { get; set; }

    [DataMember(Name = "country")]
    public Country Country { get; set; }

    /// <summary>
    /// The stored key City stays capitalised as in V1.
    /// </summary>
    [DataMember(Name = "City")]
    public string City { get; set; }

    [DataMember(Name = "court")]
    public string Court { get; set; }

    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();
}

/*
 * V1 venue record: id, local and international names, code, nickname, country, city and court.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class Venue
{
    [DataMember(Name = "venueId")]
    public EntityId VenueId { get; set; }

    [DataMember(Name = "name")]
    public EntityName Name { get; set; }

    [DataMember(Name = "code")]
    public EntityName Code { get; set; }

    [DataMember(Name = "nickName")]
    public EntityName NickName { get; set; }

    [DataMember(Name = "country")]
    public Country Country { get; set; }

    /// <summary>
    /// The City key is capitalised, unlike the other keys; changing it changes which stored key is
    /// read.
    /// </summary>
    [DataMember(Name = "City")]
    public string City { get; set; }

    [DataMember(Name = "court")]
    public string Court { get; set; }
}

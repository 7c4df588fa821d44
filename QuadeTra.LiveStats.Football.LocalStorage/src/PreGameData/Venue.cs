/*
 * Venue in pre-game data: its id, its local/international name, nickname and code, its country,
 * and its city and court as plain strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class Venue
    {
        [DataMember(Name = "venueId")] public EntityId VenueId { get; set; }
        [DataMember(Name = "name")] public EntityName Name { get; set; }
        [DataMember(Name = "nickName")] public EntityName NickName { get; set; }
        [DataMember(Name = "code")] public EntityName Code { get; set; }
        [DataMember(Name = "country")] public Country Country { get; set; }
        [DataMember(Name = "city")] public string City { get; set; }
        [DataMember(Name = "court")] public string Court { get; set; }
    }
}

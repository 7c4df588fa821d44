/*
 * League in pre-game data: its id, its name and abbreviation in local and international form, and
 * its country.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class League
    {
        [DataMember(Name = "leagueId")] public EntityId LeagueId { get; set; }
        [DataMember(Name = "name")] public EntityName Name { get; set; }
        [DataMember(Name = "abbreviation")] public EntityName Abbreviation { get; set; }
        [DataMember(Name = "country")] public Country Country { get; set; }
    }
}

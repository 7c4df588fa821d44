/*
 * Serializable competition record in pre-game data: its id, plus its name and abbreviation in
 * local and international form.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class Competition
    {
        [DataMember(Name = "competitionId")] public EntityId CompetitionId { get; set; }
        [DataMember(Name = "name")] public EntityName Name { get; set; }
        [DataMember(Name = "abbreviation")] public EntityName Abbreviation { get; set; }
    }
}

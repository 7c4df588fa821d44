/*
 * Data contract for a competition. Each DataMember maps a property to a camelCase key, and Gender
 * is nullable, so it can be left null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Competition
    {
        [DataMember(Name = "competitionId")]
        public EntityId CompetitionId { get; set; }

        [DataMember(Name = "name")]
        public EntityName Name { get; set; }

        [DataMember (Name = "abbreviation")]
        public EntityName Abbreviation { get; set; }

        [DataMember(Name = "gender")]
        public Gender? Gender { get; set; }
    }
}

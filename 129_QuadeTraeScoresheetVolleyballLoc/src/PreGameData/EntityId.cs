/*
 * Identifier pair used across the pre-game data: a nullable numeric Id plus an external string id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class EntityId
    {
        [DataMember(Name = "id")]
        public int? Id { get; set; }

        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }
    }
}

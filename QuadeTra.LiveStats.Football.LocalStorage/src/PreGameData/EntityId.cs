/*
 * Identifies a pre-game entity by an optional numeric id and an external string id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.LocalStorage.PreGameData
{
    [DataContract]
    public class EntityId
    {
        [DataMember(Name = "id")] public int? Id { get; set; }
        [DataMember(Name = "externalId")] public string ExternalId { get; set; }
    }
}

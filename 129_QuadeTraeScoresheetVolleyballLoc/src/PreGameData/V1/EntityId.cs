/*
 * Pairs a nullable numeric id with a string external id for a V1 entity.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class EntityId
{
    [DataMember(Name = "id")]
    public int? Id { get; set; }

    [DataMember(Name = "externalId")]
    public string ExternalId { get; set; }
}

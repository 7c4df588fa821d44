/*
 * Describes one player's part in a substitution by its id, type and player id. Because this is a
 * struct it is copied on assignment, and its default value has zero ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;

[DataContract]
public struct PlayerSubstitutionDto
{
    /// <summary>
    /// The substitutionType argument fills the property named Type.
    /// </summary>
    public PlayerSubstitutionDto(int substitutionId, SubstitutionTypeDto substitutionType, long playerId)
    {
        SubstitutionId = substitutionId;
        Type = substitutionType;
        PlayerId = playerId;
    }

    [DataMember(Name = "substitutionId")]
    public int SubstitutionId { get; set; }
    [DataMember(Name = "type")]
    public SubstitutionTypeDto Type { get; set; }
    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

/// <summary>
/// These members use EnumMember without a Value, so the data contract serializer takes them
/// under their names, the strings already stored and sent for this enum.
/// </summary>
[DataContract]
public enum PossessionHandlingDto
{
    [EnumMember] Fiba,
    [EnumMember] Meltania,
    [EnumMember] None,
}

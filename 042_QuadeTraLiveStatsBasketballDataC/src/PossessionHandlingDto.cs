using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

/// <summary>
/// These members use DataMember rather than EnumMember, so their Name values do not set the
/// serialised string the way EnumMember does elsewhere in this namespace.
/// </summary>
[DataContract]
public enum PossessionHandlingDto
{
    [DataMember(Name = "fiba")] Fiba,
    [DataMember(Name = "meltania")] Meltania,
    [DataMember(Name = "none")] None,
}

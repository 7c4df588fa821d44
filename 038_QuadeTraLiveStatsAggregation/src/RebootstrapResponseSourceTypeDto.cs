using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Aggregation;

/// <summary>
/// Serialized through data contracts, so renaming members changes the wire values.
/// </summary>
[DataContract]
public enum RebootstrapResponseSourceTypeDto
{
    [EnumMember] GameController,
    [EnumMember] DataStore
}

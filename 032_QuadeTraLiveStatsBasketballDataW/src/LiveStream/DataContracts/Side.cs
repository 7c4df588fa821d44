/*
 * Maps left and right to lowercase strings. There is no unset member, so the default is Left.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum Side
{
    [EnumMember(Value = "left")]
    Left,
    [EnumMember(Value = "right")]
    Right
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.PreMatchTests;

/// <summary>
/// EnumMember without a Value serializes each member by its name, so renaming a role changes the
/// wire format.
/// </summary>
[DataContract]
public enum StatisticianRole
{
    ///<summary> Indicates that the statistician has an Operators role.</summary>
    [EnumMember]
    Operator,

    ///<summary> Indicates that the statistician has a Callers role.</summary>
    [EnumMember]
    Caller,
}

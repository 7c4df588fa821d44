#nullable enable

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.PreMatchTests;

/// <summary>
/// A person's ID and role. Both are required when deserializing under the data contract names "id"
/// and "role".
/// </summary>
[DataContract]
public sealed class Statistician
{
    #region Properties

    ///<summary> Gets or sets the ID of the person as specified by the Auth Utils.</summary>
    [DataMember(IsRequired = true, Name = "id")]
    public int Id { get; set; }

    ///<summary> Gets or sets the ID of the statisticians role.</summary>
    [DataMember(IsRequired = true, Name = "role")]
    public StatisticianRole Role { get; set; }

    #endregion
}

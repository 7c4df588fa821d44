using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts;

/// <summary>
/// Response status
/// </summary>
[DataContract]
public enum ResponseStatus
{
    /// <summary>
    /// Failure
    /// </summary>
    [EnumMember(Value = "failure")]
    Failure,

    /// <summary>
    /// Success
    /// </summary>
    [EnumMember(Value = "success")]
    Success
}

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts;

/// <summary>
/// Request error type
/// </summary>
[DataContract]
public enum RequestErrorType
{
    /// <summary>
    /// Error
    /// </summary>
    [EnumMember(Value = "ERROR")]
    Error,

    /// <summary>
    /// Invalid key
    /// </summary>
    [EnumMember(Value = "KEY_INVALID")]
    KeyInvalid,

    /// <summary>
    /// Resource not found
    /// </summary>
    [EnumMember(Value = "NOTFOUND")]
    NotFound,

    /// <summary>
    /// Not authorised request
    /// </summary>
    [EnumMember(Value = "NOTAUTHORISED")]
    NotAuthorised,

    /// <summary>
    /// Data is invalid
    /// </summary>
    [EnumMember(Value = "DATA_INVALID")]
    DataInvalid
}

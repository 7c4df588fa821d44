using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

/// <summary>
/// Values serialize to the EnumMember strings, which are the wire names used for connection
/// parameters.
/// </summary>
[DataContract]
public enum ConnectionParameterType
{
    /// <summary>
    /// Unspecified
    /// </summary>
    [EnumMember(Value = "unspecified")]
    Unspecified,

    /// <summary>
    /// Time of connection
    /// </summary>
    [EnumMember(Value = "timestamp")]
    Timestamp,

    /// <summary>
    /// Stream Key - This is like a password used by the client for authentication purposes
    /// </summary>
    [EnumMember(Value = "streamKey")]
    StreamKey,

    /// <summary>
    /// HTTP or Http
    /// </summary>
    [EnumMember(Value = "nohttp")]
    NoHttp,

    /// <summary>
    /// Config.GDWDM2 or GDWDM3
    /// </summary>
    [EnumMember(Value = "sendAcks")]
    SendAcknowledgements,

    /// <summary>
    /// StatsEngine Version number
    /// </summary>
    [EnumMember(Value = "AppVer")]
    ApplicationVersion,

    /// <summary>
    /// LocalIPAddress parameter value
    /// </summary>
    [EnumMember(Value = "localip")]
    LocalIp,

    /// <summary>
    /// Name of machine creating the stream
    /// </summary>
    [EnumMember(Value = "machineName")]
    MachineName
}

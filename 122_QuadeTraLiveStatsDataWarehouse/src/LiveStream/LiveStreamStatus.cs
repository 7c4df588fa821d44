using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream;

/// <summary>
/// Live Stream connection statuses
/// </summary>
[DataContract]
public enum LiveStreamStatus
{
    /// <summary>
    /// Publishment is connected and working fine.
    /// </summary>
    [EnumMember]
    Connected,

    /// <summary>
    /// Publishment is being connected only.
    /// </summary>
    [EnumMember]
    Connecting,

    /// <summary>
    /// Publishment has been disconnected.
    /// </summary>
    [EnumMember]
    Disconnected,

    /// <summary>
    /// Publishment is in trying to (re)connect, but enough attempts have been made and connection has been suspended.
    /// </summary>
    [EnumMember]
    ConnectionFailure
}

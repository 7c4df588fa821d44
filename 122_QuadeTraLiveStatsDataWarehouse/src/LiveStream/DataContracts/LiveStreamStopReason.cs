using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

/// <summary>
/// Informs the Data Warehouse of the reason for stopping the stream.
/// </summary>
/// <remarks>
/// All live streams will have an associated 'Stop Stream' message that will appear in Config but not in the final match feed.
/// </remarks>
[DataContract]
internal enum LiveStreamStopReason
{
    /// <summary>
    /// Unspecified reason
    /// </summary>
    [EnumMember(Value = "OTHER")]
    Other,

    /// <summary>
    /// Operator has manually stopped the feed e.g. at the end of game
    /// </summary>
    [EnumMember(Value = "USER_INITIATED")]
    UserInitiated,

    /// <summary>
    /// Feed has stopped because the final score was entered in Config
    /// </summary>
    [EnumMember(Value = "MATCH_COMPLETE")]
    MatchComplete,

    /// <summary>
    /// Feed has shut down due to no heartbeat message received from StatsEngine
    /// </summary>
    [EnumMember(Value = "NO_HEARTBEAT")]
    NoHeartBeat
}

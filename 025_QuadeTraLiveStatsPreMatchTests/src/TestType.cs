using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.PreMatchTests;

/// <summary>
/// EnumMember without a Value serializes by name, so renaming a member breaks stored or sent data.
/// The numeric values follow declaration order, so insert new members only at the end.
/// </summary>
[DataContract]
public enum TestType
{
    ///<summary> Test connection to the internet.</summary>
    [EnumMember]
    InternetConnectivity,

    ///<summary> Test internet download speed.</summary>
    [EnumMember]
    DownloadSpeed,

    ///<summary> Test internet upload speed.</summary>
    [EnumMember]
    UploadSpeed,

    ///<summary> Test if the device time is the same as the stats engine time.</summary>
    [EnumMember]
    DateAndTime,

    ///<summary> Test connection to the live stream.</summary>
    [EnumMember]
    LiveStream,

    ///<summary> Test connection to the TV feed.</summary>
    [EnumMember]
    TvFeed,

    ///<summary> Test power source, battery or power adaptor.</summary>
    [EnumMember]
    PowerStatus,

    ///<summary> Test battery status.</summary>
    [EnumMember]
    BatteryStatus,

    ///<summary> Test free disk space.</summary>
    [EnumMember]
    FreeDiskSpace,

    ///<summary> Test memory.</summary>
    [EnumMember]
    Memory,

    ///<summary> Test operating system.</summary>
    [EnumMember]
    OperatingSystemVersion,

    ///<summary> Test screen resolution.</summary>
    [EnumMember]
    ScreenResolution,

    /// <summary>
    /// Heartbeat check controlled by RemoteDataHeartbeatTestSettings.
    /// </summary>
    [EnumMember]
    RemoteDataHeartbeat,
    
    /// <summary>
    /// Heartbeat check controlled by DataPlatformTestSettings.
    /// </summary>
    [EnumMember]
    DataPlatformHeartbeat,

    /// <summary>
    /// A check of this machine's own environment only; its result is never uploaded.
    /// </summary>
    [EnumMember]
    LocalEnvironment,
}

using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests;

/// <remarks/>
[DataContract]
internal enum TestType
{
    /// <remarks/>
    [EnumMember(Value = "DOWNLOADSPEED")]
    DownloadSpeed,

    /// <remarks/>
    [EnumMember(Value = "UPLOADSPEED")]
    UploadSpeed,

    /// <remarks/>
    [EnumMember(Value = "TV_GRAPHICS")]
    TvGraphics,

    /// <remarks/>
    [EnumMember(Value = "DATETIME_CHECK")]
    DateTimeCheck,

    /// <remarks/>
    [EnumMember(Value = "LIVESTREAM")]
    LiveStream,

    /// <remarks/>
    [EnumMember(Value = "POWER_STATUS")]
    PowerStatus,

    /// <remarks/>
    [EnumMember(Value = "BATTERY_STATUS")]
    BatteryStatus,

    /// <remarks/>
    [EnumMember(Value = "OS_VERSION")]
    OperatingSystemVersion,

    /// <remarks/>
    [EnumMember(Value = "MEMORY")]
    Memory,

    /// <remarks/>
    [EnumMember(Value = "FREE_DISK_SPACE")]
    FreeDiskSpace,

    /// <remarks/>
    [EnumMember(Value = "SCREEN_RESOLUTION")]
    ScreenResolution,

    /// <summary>
    /// Remote Data Server Heartbeat
    /// </summary>
    [EnumMember(Value = "REMOTE_DATA_HEARTBEAT")]
    RemoteDataHeartbeat
}

/// <remarks/>
[DataContract]
internal enum TestResult
{
    /// <remarks/>
    [EnumMember(Value = "PASS")]
    Pass,

    /// <remarks/>
    [EnumMember(Value = "FAIL")]
    Fail
}

/// <remarks/>
[DataContract]
internal enum EnvironmentType
{
    /// <remarks/>
    [EnumMember(Value = "PRODUCTION")] 
    Production,

    /// <remarks/>
    [EnumMember(Value = "TEST")]
    Test
}

/// <remarks/>
[DataContract]
internal enum StatisticianRole
{
    /// <remarks/>
    [EnumMember(Value = "OPERATOR")]
    Operator,

    /// <remarks/>
    [EnumMember(Value = "CALLER")]
    Caller,

    /// <remarks/>
    [EnumMember(Value = "SPOTTER")]
    Spotter
}

/// <remarks/>
[DataContract]
internal enum DeviceInfoType
{
    /// <remarks/>
    [EnumMember(Value = "OS")]
    OperatingSystem,

    /// <remarks/>
    [EnumMember(Value = "OS_VERSION")]
    OperatingSystemVersion,

    /// <remarks/>
    [EnumMember(Value = "DEVICE_NAME")]
    DeviceName,

    /// <remarks/>
    [EnumMember(Value = "PROCESSOR")]
    Processor,

    /// <remarks/>
    [EnumMember(Value = "LANGUAGE")]
    Language,

    /// <remarks/>
    [EnumMember(Value = "SCREEN_SIZE")]
    ScreenSize,

    /// <remarks/>
    [EnumMember(Value = "MEMORY")]
    Memory,

    /// <remarks/>
    [EnumMember(Value = "FREE_MEMORY")]
    FreeMemory,

    /// <remarks/>
    [EnumMember(Value = "DISK_SIZE")]
    DiskSize,

    /// <remarks/>
    [EnumMember(Value = "FREE_DISK_SPACE")]
    FreeDiskSize,

    /// <remarks/>
    [EnumMember(Value = "IP_ADDRESS")]
    IpAddress,

    /// <remarks/>
    [EnumMember(Value = "APP_LANGUAGE")]
    AppLanguage,

    /// <remarks/>
    [EnumMember(Value = "INTERNET")]
    InternetConnectionType,

    /// <remarks/>
    [EnumMember(Value = "REGION_NAME")]
    RegionName,

    /// <remarks/>
    [EnumMember(Value = "SHORT_DATE")]
    ShortDateFormat,

    /// <remarks/>
    [EnumMember(Value = "SHORT_TIME")]
    ShortTimeFormat,

    /// <remarks/>
    [EnumMember(Value = "LONG_TIME")]
    LongTimeFormat,

    /// <remarks/>
    [EnumMember(Value = "USER_PC_TIMEZONE")]
    TimeZone,

    /// <remarks/>
    [EnumMember(Value = "SE_UTC_TIME")]
    StatsEngineTime,

    /// <remarks/>
    [EnumMember(Value = "USER_PC_UTC_TIME")]
    UtcTime
}

/// <remarks/>
[DataContract]
[JsonConverter(typeof(StringEnumConverter))]
internal enum HealthCheckState
{
    /// <summary>
    /// Default value.
    /// </summary>
    Unspecified,

    /// <remarks/>
    [DataMember(Name = "pass")]
    Pass,

    /// <remarks/>
    [DataMember(Name = "fail")]
    Fail
}

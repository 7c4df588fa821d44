/*
 * Names the kinds of device detail a pre-match test can report. Each member maps through
 * EnumMember to the upper-case string that DataContractSerializer writes and reads in place of the
 * C# name. The wire strings do not always match the member names: OperatingSystem travels as "OS"
 * and InternetConnectionType as "INTERNET".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    [DataContract]
    public enum DeviceInfoType
    {
        [EnumMember(Value = "OS")]
        OperatingSystem,
        [EnumMember(Value = "DEVICE_NAME")]
        DeviceName,
        [EnumMember(Value = "PROCESSOR")]
        Processor,
        [EnumMember(Value = "LANGUAGE")]
        Language,
        [EnumMember(Value = "SCREEN_SIZE")]
        SceenSize,
        [EnumMember(Value = "MEMORY")]
        Memory,
        [EnumMember(Value = "FREE_MEMORY")]
        FreeMemory,
        [EnumMember(Value = "DISK_SIZE")]
        DiskSize,
        /// <summary>
        /// FreeDiskSize is written as "FREE_DISK_SPACE", so anything matching on wire text must use
        /// that string.
        /// </summary>
        [EnumMember(Value = "FREE_DISK_SPACE")]
        FreeDiskSize,
        [EnumMember(Value = "IP_ADDRESS")]
        IpAddress,
        [EnumMember(Value = "APP_LANGUAGE")]
        AppLanguage,
        [EnumMember(Value = "INTERNET")]
        InternetConnectionType,
        [EnumMember(Value = "REGION_NAME")]
        RegionName,
        [EnumMember(Value = "SHORT_DATE")]
        ShortDateFormat,
        [EnumMember(Value = "SHORT_TIME")]
        ShortTimeFormat,
        [EnumMember(Value = "LONG_TIME")]
        LongTimeFormat
    }
}

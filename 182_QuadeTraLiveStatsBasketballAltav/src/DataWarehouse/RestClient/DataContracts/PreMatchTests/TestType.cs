/*
 * Kinds of pre-match test the client can report, each bound to the upper-case string that
 * DataContractSerializer uses on the wire. DownloadSpeed is the 0 default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    [DataContract]
    public enum TestType
    {
        [EnumMember(Value = "DOWNLOADSPEED")]
        DownloadSpeed,
        [EnumMember(Value = "UPLOADSPEED")]
        UploadSpeed,
        [EnumMember(Value = "TV_GRAPHICS")]
        TvGraphichs,
        [EnumMember(Value = "DATETIME_CHECK")]
        DateTimeCheck,
        [EnumMember(Value = "LIVESTREAM")]
        LiveStream,
        [EnumMember(Value = "POWER_STATUS")]
        PowerStatus,
        [EnumMember(Value = "BATTERY_STATUS")]
        BatteryStatus,
        /// <summary>
        /// Parsing wire text must compare against the EnumMember strings, such as
        /// "DEVICE_SPECIFICATIONS", not against the member names.
        /// </summary>
        [EnumMember(Value = "DEVICE_SPECIFICATIONS")]
        DeviseSpecifications    
    }
}

/*
 * Names the kinds of pre-match checks, each serialized by its EnumMember string, so that string,
 * not the member's position, is what serialized data depends on.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests
{
    [DataContract]
    public enum TestType
    {
        [EnumMember(Value="internetConnectivity")] InternetConnectivity,
        [EnumMember(Value="downloadSpeed")] DownloadSpeed,
        [EnumMember(Value="uploadSpeed")] UploadSpeed,
        [EnumMember(Value="dateAndTime")] DateAndTime,
        [EnumMember(Value="liveStream")] LiveStream,
        [EnumMember(Value="tvFeed")] TvFeed,
        [EnumMember(Value="powerStatus")] PowerStatus,
        [EnumMember(Value="batteryStatus")] BatteryStatus ,
    }
}

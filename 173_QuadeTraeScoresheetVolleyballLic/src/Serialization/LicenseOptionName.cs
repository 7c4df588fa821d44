/*
 * Names the known license options, which are read as strings in JSON; Unknown is the zero value
 * and so the default.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.Licensing.Serialization
{
    [DataContract]
    [JsonConverter(typeof(TolerantStringEnumConverter))]
    public enum LicenseOptionName
    {
        Unknown,

        [EnumMember(Value = @"ENABLE_CLOUD_BACKUP")]
        EnableCloudBackup
    }
}

/*
 * Pairs a device information type, sent under the key item, with its string value for pre-match
 * device reports.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class DeviceInfo
    {
        [DataMember(Name = "item")]
        public DeviceInfoType Type { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}

/*
 * One device detail sent with test results: an "item" kind from DeviceInfoType and its text
 * "value".
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests
{
    [DataContract]
    internal sealed class DeviceInfo
    {
        [DataMember(Name = "item")]
        public DeviceInfoType Type { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}

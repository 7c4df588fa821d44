/*
 * Holds a time-check reply, in which the server's time arrives under the JSON key check, not time.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class CheckTimeCallResult
    {
        [DataMember(Name = "check")]
        public DateTime Time { get; set; }
    }
}

/*
 * Result of the time check call, which binds the server's "check" field to a DateTime.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests
{
    [DataContract]
    internal sealed class CheckTimeCallResult
    {
        [DataMember(Name = "check")]
        public DateTime Time { get; set; }
    }
}

/*
 * Health-check payload: an array under "healthCheck", each element a dictionary that maps a name
 * to a HealthCheckState.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests
{
    [DataContract]
    internal sealed class HealthCheck
    {
        [DataMember(Name = "healthCheck")]
        public IDictionary<string, HealthCheckState>[] HealthCheckProperties { get; set; }
    }
}

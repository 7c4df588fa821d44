/*
 * Wraps the healthCheck reply as an array of dictionaries, each mapping a name to a
 * HealthCheckState; the class is internal to its assembly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    internal class HealthCheck
    {
        [DataMember(Name = "healthCheck")]
        public IDictionary<string, HealthCheckState>[] HealthCheckProperties { get; set; }
    }
}

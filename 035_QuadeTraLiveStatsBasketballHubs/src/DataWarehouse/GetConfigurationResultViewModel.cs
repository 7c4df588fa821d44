/*
 * Data contract carrying one required port number, serialized as port.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse
{
    [DataContract]
    public class GetConfigurationResultViewModel
    {
        [DataMember(Name = "port", IsRequired = true)]
        public int Port { get; set; }
    }
}

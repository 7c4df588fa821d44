/*
 * A statistician entry in the uploaded test suite, serialized as "statisticianId" and "role".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests
{
    [DataContract]
    internal sealed class Statistician
    {
        [DataMember(Name = "statisticianId")]
        public int Id { get; set; }

        [DataMember(Name = "role")]
        public StatisticianRole Role { get; set; }
    }
}

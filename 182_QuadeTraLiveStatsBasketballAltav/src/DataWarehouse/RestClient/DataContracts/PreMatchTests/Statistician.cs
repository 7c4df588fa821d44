/*
 * Identifies one statistician and their role in a pre-match report; the Id property is sent under
 * the key statisticianId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class Statistician
    {
        [DataMember(Name = "statisticianId")]
        public int Id { get; set; }

        [DataMember(Name = "role")]
        public StatisticianRole Role { get; set; }
    }
}

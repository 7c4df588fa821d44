/*
 * Describes one statistician by name, id and StatisticianType. With no constructor, its strings
 * start as null; Clone's MemberwiseClone gives a separate object holding the same values.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class OfficialsMessageStatistician
    {
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name = "statisticianId")]
        public int StatisticianId { get; set; }

        [DataMember(Name = "statisticianType")]
        public StatisticianType StatisticianType { get; set; }

        public OfficialsMessageStatistician Clone()
        {
            return (OfficialsMessageStatistician) MemberwiseClone();
        }
    }
}

/*
 * Data contract for a statistician's names, id and type, each omitted from output when left at its
 * default. Clone is the member-wise copy that SetupOfficialsMessage.Clone applies to each list
 * entry.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class Statistician
    {
        [DataMember(EmitDefaultValue = false, Name="firstName")]
        public string FirstName { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="familyName")]
        public string FamilyName { get; set; }

        [DataMember(EmitDefaultValue = false, Name="statisticianId")]
        public int StatisticianId { get; set; }

        [DataMember(EmitDefaultValue = false, Name="statisticianType")]
        public StatisticianType StatisticianType { get; set; }

        
        public Statistician Clone()
        {
            return (Statistician)MemberwiseClone();
        }
    }
}

/*
 * Serializable record of a statistician's name, id and type, with a shallow Clone.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts
{
    [DataContract]
    public class Statistician
    {
        [DataMember(EmitDefaultValue = false, Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "statisticianId")]
        public int StatisticianId { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "statisticianType")]
        public StatisticianType StatisticianType { get; set; }

        /// <summary>
        /// A shallow copy is enough for the name strings and the id because strings are immutable.
        /// </summary>
        public Statistician Clone()
        {
            return (Statistician)MemberwiseClone();
        }
    }
}

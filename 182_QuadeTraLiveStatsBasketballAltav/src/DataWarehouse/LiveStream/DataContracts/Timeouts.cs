/*
 * A serializable per-team record of timeout counts for extra time, two halves and four periods,
 * together with the counting style. Any count of zero is left out of the serialized output.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
    [DataContract]
    public class Timeouts
    {
        [DataMember(EmitDefaultValue = false, Name = "extratime")]
        public int Extratime { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "half1")]
        public int Half1 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "half2")]
        public int Half2 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "period1")]
        public int Period1 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "period2")]
        public int Period2 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "period3")]
        public int Period3 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "period4")]
        public int Period4 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "style")]
        public TimeoutCountingStyle Style { get; set; }

        /// <summary>
        /// MemberwiseClone is enough for the int counters, which are copied by value, so changing
        /// the copy leaves the source counts unchanged.
        /// </summary>
        internal Timeouts Clone()
        {
            return (Timeouts)MemberwiseClone();
        }
    }
}

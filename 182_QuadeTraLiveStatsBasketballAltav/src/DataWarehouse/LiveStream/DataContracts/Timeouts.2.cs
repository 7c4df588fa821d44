/*
 * Data contract for timeout allowances per half, per period and for extra time, plus a counting
 * style. Every member is omitted from output at its default, so a zero count is never written.
 * Clone is a member-wise copy, which SetupMessage.Clone uses so each clone owns its Timeouts.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class Timeouts
    {
        [DataMember(EmitDefaultValue = false, Name="extratime")]
        public int Extratime { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="half1")]
        public int Half1 { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="half2")]
        public int Half2 { get; set; }

        [DataMember(EmitDefaultValue = false, Name="period1")]
        public int Period1 { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="period2")]
        public int Period2 { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="period3")]
        public int Period3 { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="period4")]
        public int Period4 { get; set; }

        [DataMember(EmitDefaultValue = false, Name="style")]
        public TimeoutCountingStyle Style { get; set;}

        internal Timeouts Clone()
        {
            return (Timeouts)MemberwiseClone();
        }
    }
}

/*
 * Data contract for game period settings: count, period length, overtime and break lengths, all in
 * minutes. Clone makes a member-wise copy, which fully separates the copy because every member is
 * a value type.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class Periods
    {
        /// <summary>
        /// Number and length are required, so data contract deserialization fails if either is
        /// absent.
        /// </summary>
        [DataMember(IsRequired = true, Name = "number")]
        public int Number { get; set; }

        [DataMember(IsRequired = true, Name="length")]
        public int LengthInMinutes { get; set; }

        /// <summary>
        /// With EmitDefaultValue false, a false flag is omitted from output. The JSON converter
        /// writes true in its string style.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "overtime")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)] 
        public bool IsOvertimeAllowed { get; set; }

        /// <summary>
        /// Unlike the break fields, this is emitted even when zero.
        /// </summary>
        [DataMember(Name = "lengthOvertime")]
        public int OvertimeLengthInMinutes { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "breakPeriod")]
        public int PeriodBreakLengthInMinutes { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name = "breakHalfTime")]
        public int HalfTimeBreakLengthInMinutes { get; set; }

        internal Periods Clone()
        {
            return (Periods)MemberwiseClone();
        }
    }
}

/*
 * Data contract for the "summary" message: actual start and end times, durations in minutes,
 * temperature and attendance.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    [DebuggerDisplay("Type: {Type}, MessageId: {MessageId}")]
    public class SummaryMessage: IdMessageBase
    {
        /// <summary>
        /// Fixed at "summary"; assigned values are discarded.
        /// </summary>
        [DataMember(Name="type")]
        public override string Type
        {
            get { return "summary"; }
            set {}
        }

        /// <summary>
        /// Unlike the int members, both times are always emitted. JSON reading and writing of them
        /// goes through UtcDateTimeConverter.
        /// </summary>
        [DataMember(Name="timeActual")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime TimeActualUtc { get; set; }

        [DataMember(Name="timeEndActual")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime TimeEndActualUtc { get; set; }

        /// <summary>
        /// This and the following ints are omitted when zero, so a real zero cannot be told apart
        /// from an unset value in output.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name="duration")]
        public int DurationInMinutes { get; set; }

        [DataMember(EmitDefaultValue = false, Name="durationActual" )]
        public int DurationActualInMinutes { get; set; }

        [DataMember(EmitDefaultValue = false, Name="temperature")]
        public int TemperatureInDegreesCelsius { get; set; }

        [DataMember(EmitDefaultValue = false, Name="attendance")]
        public int Attendance { get; set; }
    }
}

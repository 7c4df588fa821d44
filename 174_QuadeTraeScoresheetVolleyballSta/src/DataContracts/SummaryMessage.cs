/*
 * A "summary" message with the actual start and end times, planned and actual durations in
 * minutes, an optional temperature and the attendance.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public class SummaryMessage : IdMessageBase
	{
		/// <summary>
		/// Type is marked as a data member here, so "summary" is written out as the "type" field.
		/// </summary>
		[DataMember(Name = "type")]
		public override string Type => "summary";

		[DataMember(Name = "timeActual")]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime GameStartTimeUtc { get; set; }

		[DataMember(Name = "timeEndActual")]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime GameEndTimeUtc { get; set; }

		/// <summary>
		/// Zero durations and zero attendance are omitted. Temperature is nullable, so only null is
		/// omitted and a temperature of 0 is still written.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "duration")]
		public int DurationInMinutes { get; set; }

		[DataMember(EmitDefaultValue = false, Name = "durationActual")]
		public int DurationActualInMinutes { get; set; }

		[DataMember(EmitDefaultValue = false, Name = "temperature")]
		public int? TemperatureInDegreesCelsius { get; set; }

		[DataMember(EmitDefaultValue = false, Name = "attendance")]
		public int Attendance { get; set; }
	}
}

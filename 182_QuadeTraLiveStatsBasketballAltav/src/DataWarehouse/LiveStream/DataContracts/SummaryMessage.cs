using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Represents a summary message
	/// </summary>
	[DataContract]
	[DebuggerDisplay("Type: {Type}, MessageId: {MessageId}")]
	public class SummaryMessage : IdMessageBase
	{
		/// <inheritdoc />
		[DataMember(Name = "type")]
		public override string Type
		{
			// Fixed type; the empty setter lets deserialization assign "type" without effect.
			get => "summary";
			// ReSharper disable once ValueParameterNotUsed
			set { }
		}

		/// <summary>
		/// Date/Time when the game started (match-start)
		/// </summary>
		[DataMember(Name = "timeActual")]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime TimeActualUtc { get; set; }

		/// <summary>
		/// Date/Time when the game finished (final-buzzer)
		/// </summary>
		[DataMember(Name = "timeEndActual")]
		[JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime TimeEndActualUtc { get; set; }

		/// <summary>
		/// Match duration in minutes
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "duration")]
		public int DurationInMinutes { get; set; }

		/// <summary>
		/// Match duration actual time in minutes
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "durationActual")]
		public int DurationActualInMinutes { get; set; }

		/// <summary>
		/// Temperature during the match
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "temperature")]
		public int TemperatureInDegreesCelsius { get; set; }

		/// <summary>
		/// Match attendance
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "attendance")]
		public int Attendance { get; set; }
	}
}

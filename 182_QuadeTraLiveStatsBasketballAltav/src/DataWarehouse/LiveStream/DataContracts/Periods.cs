using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Period description in terms of their number, length, overtime rules, etc.
	/// </summary>
	[DataContract]
	public class Periods
	{
		/// <summary>
		/// Number of periods in the game
		/// </summary>
		[DataMember(IsRequired = true, Name = "number")]
		public int Number { get; set; }

		/// <summary>
		/// Length of each period (in minutes)
		/// </summary>
		[DataMember(IsRequired = true, Name = "length")]
		public int LengthInMinutes { get; set; }

		/// <summary>
		/// Will there be overtime if required?
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "overtime")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
		public bool IsOvertimeAllowed { get; set; }

		/// <summary>
		/// Length of overtime period (in minutes)
		/// </summary>
		[DataMember(Name = "lengthOvertime")]
		public int OvertimeLengthInMinutes { get; set; }

		/// <summary>
		/// Length of break after each game period
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "breakPeriod")]
		public int PeriodBreakLengthInMinutes { get; set; }

		/// <summary>
		/// Length of break at half time
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "breakHalfTime")]
		public int HalfTimeBreakLengthInMinutes { get; set; }

		/// <summary>
		/// Creates a shallow clone of the current instance <see cref="Periods"/>
		/// </summary>
		/// <returns>A shallow copy of the instance</returns>
		internal Periods Clone()
		{
			// Every member is a value type, so this shallow copy is fully independent of the
			// source.
			return (Periods) MemberwiseClone();
		}
	}
}

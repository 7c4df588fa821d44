using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Describes the match
	/// </summary>
	[DataContract]
	public class SetupMessage : IdMessageBase
	{
		/// <summary>
		/// Details about periods
		/// </summary>
		[DataMember(IsRequired = true, Name = "periods")]
		public Periods Periods { get; set; }

		/// <summary>
		/// Shot clock length in seconds (24, 14)
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "shotClock")]
		public int ShotClockLengthInSeconds { get; set; }

		/// <summary>
		/// Maximum number of personal fouls before disqualification. 
		/// </summary>
		/// <remarks>
		/// Not used if null
		/// </remarks>
		[DataMember(EmitDefaultValue = false, Name = "maxFoulsPersonal")]
		public int FoulsPersonal { get; set; }

		/// <summary>
		/// Maximum number of technical fouls before disqualification
		/// </summary>
		/// <remarks>
		/// Not used if null
		/// </remarks>
		[DataMember(EmitDefaultValue = false, Name = "maxFoulsTechnical")]
		public int FoulsTechnical { get; set; }

		/// <summary>
		/// Number of team fouls before bonus FTs are applied
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "foulsBeforeBonus")]
		public int FoulsBeforeBonus { get; set; }

		/// <summary>
		/// Punishment duration for when a player is sinned
		/// </summary>
		/// <remarks>
		/// Not used if 0 or null
		/// </remarks>
		[DataMember(EmitDefaultValue = false, Name = "sinBinTime")]
		public int SinBinTime { get; set; }

		/// <summary>
		/// Timeouts details
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "timeouts")]
		public Timeouts Timeouts { get; set; }

		/// <summary>
		/// Custom formula for player efficiency calculation
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "customEfficiencyFormula")]
		public string CustomEfficiencyFormula { get; set; }

		/// <summary>
		/// Message type name. Always "setup"
		/// Constant value.
		/// </summary>
		[DataMember(IsRequired = true, Name = "type")]
		public override string Type
		{
			// Fixed type; the empty setter lets deserialization assign "type" without effect.
			get => "setup";
			// ReSharper disable once ValueParameterNotUsed
			set { }
		}

		/// <summary>
		/// Creates a shallow copy of the current <see cref="SetupMessage"/> instance
		/// </summary>
		/// <returns>A shallow copy</returns>
		public SetupMessage Clone()
		{
			// Timeouts and Periods get their own copies so edits to the clone's rules never reach
			// the source message.
			var message = (SetupMessage) MemberwiseClone();
			message.Timeouts = Timeouts?.Clone();
			message.Periods = Periods?.Clone();

			return message;
		}

		/// <summary>
		/// Returns a default <see cref="SetupMessage"/>.
		/// </summary>
		public static SetupMessage ConstructDefault()
		{
			// Fallback rules: two 20-minute halves with 5-minute overtime, a 25-second shot clock,
			// and a bonus after 4 team fouls.
			return new SetupMessage
			{
				Periods = new Periods
				{
					HalfTimeBreakLengthInMinutes = 2,
					PeriodBreakLengthInMinutes = 2,
					LengthInMinutes = 20,
					OvertimeLengthInMinutes = 5,
					Number = 2,
					IsOvertimeAllowed = true
				},
				Timeouts = new Timeouts
				{
					Extratime = 1,
					Half1 = 2,
					Half2 = 3,
					Period1 = 2,
					Period2 = 2,
					Period3 = 2,
					Period4 = 2,
					Style = TimeoutCountingStyle.Period
				},
				ShotClockLengthInSeconds = 25,
				FoulsBeforeBonus = 4
			};
		}
	}
}

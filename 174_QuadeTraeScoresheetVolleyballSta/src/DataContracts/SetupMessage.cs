/*
 * A "setup" message with the period settings, neutral-venue and conference flags, and the points
 * needed to win a normal set and a deciding set. The constructor creates a Periods, so a new
 * message starts with one rather than null.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public class SetupMessage : IdMessageBase, IMessage<SetupMessage>
	{
		public override string Type => "setup";

		[DataMember(Name = "periods", EmitDefaultValue = false)]
		public Periods Periods { get; set; }

		/// <summary>
		/// Nullable with EmitDefaultValue = false: null is omitted, while false is still written,
		/// so "unknown" and "no" stay distinct.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "atNeutralVenue")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)]
		public bool? AtNeutralVenue { get; set; }

		[DataMember(EmitDefaultValue = false, Name = "inConference")]
		[JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.String)]
		public bool? InConference { get; set; }

		[DataMember(Name = "pointsForWin")]
		public int PointsToWinSet { get; set; }

		[DataMember(Name = "pointsForWinTieBreak")]
		public int PointsToWinDeciderSet { get; set; }

		public SetupMessage()
		{
			Periods = new Periods();
		}

		/// <summary>
		/// MemberwiseClone is shallow: the copy shares the same Periods instance, so changing
		/// copy.Periods.Number also changes the original.
		/// </summary>
		public SetupMessage Copy()
		{
			return (SetupMessage)MemberwiseClone();
		}    
	}
}

/*
 * Carries a standings table as a message: an array of StandingsMessageStanding rows. Each row
 * holds team naming, grouping fields and position, played, won, lost, drawn and standing points.
 * The array starts empty rather than null. Clone produces a message whose rows are new objects in
 * the same order, so rows on the copy can be changed without affecting the source.
 */
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
	[DataContract]
	[KnownType(typeof(StandingsMessageStanding))]
	[MessageType("standings")]
	public class StandingsMessage : MessageBase
	{
		[DataMember(Name = "standings")]
		public StandingsMessageStanding[] Standings { get; set; }

		public StandingsMessage()
		{
			Standings = new StandingsMessageStanding[0];
		}

		/// <summary>
		/// Declared with new rather than override, so only a call made on a StandingsMessage-typed
		/// reference runs this deep copy.
		/// </summary>
		public new StandingsMessage Clone()
		{
			var message = (StandingsMessage) base.MemberwiseClone();
			// A null Standings array becomes an empty one on the clone. Each row must be non-null,
			// because Clone is called on it. For example, three rows on the source give three new
			// row objects on the copy.
			message.Standings = Standings?.Select(s => s.Clone()).ToArray() ?? new StandingsMessageStanding[0];
			return message;
		}
	}

	[DataContract]
	public class StandingsMessageStanding
	{
		[DataMember(Name ="teamName")]
		public string TeamName { get; set; }
		
		[DataMember(Name ="teamNickname")]
		public string TeamNickame { get; set; }
		
		[DataMember(Name ="teamCode")]
		public string TeamCode { get; set; }
		
		[DataMember(Name ="teamNameInternational")]
		public string TeamNameInternational { get; set; }
		
		[DataMember(Name ="teamNicknameInternational")]
		public string TeamNicknameInternational { get; set; }
		
		[DataMember(Name ="teamCodeInternational")]
		public string TeamCodeInternational { get; set; }
		
		[DataMember(Name ="competitorId")]
		public int CompetitorId { get; set; }
		
		[DataMember(Name ="roundNumber")]
		public string RoundNumber { get; set; }
		
		[DataMember(Name ="matchType")]
		public MatchType MatchType { get; set; }
		
		[DataMember(Name ="poolNumber")]
		public int PoolNumber { get; set; }
		
		[DataMember(Name ="phaseName")]
		public string PhaseName { get; set; }
		
		[DataMember(Name ="position")]
		public int Position { get; set; }
		
		[DataMember(Name ="played")]
		public int Played { get; set; }
		
		[DataMember(Name ="won")]
		public int Won { get; set; }
		
		[DataMember(Name ="lost")]
		public int Lost { get; set; }
		
		[DataMember(Name ="drawn")]
		public int Drawn { get; set; }
		
		/// <summary>
		/// Unlike the counts above, this value is a double, so fractional point totals can be
		/// represented.
		/// </summary>
		[DataMember(Name ="standingPoints")]
		public double StandingPoints { get; set; }

		public StandingsMessageStanding Clone()
		{
			return (StandingsMessageStanding) this.MemberwiseClone();
		}
	}
}

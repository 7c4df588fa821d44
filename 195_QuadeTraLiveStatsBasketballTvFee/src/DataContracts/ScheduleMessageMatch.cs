/*
 * Describes one fixture in a schedule together with its competitors, serialized under the listed
 * keys. MatchTime, MatchTimeUtc and RoundNumber are carried as strings, not parsed values. After
 * construction no string and not the competitor array is null. Clone builds a copy that shares no
 * competitor objects with the source.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
	[DataContract]
	[KnownType(typeof(ScheduleMessageCompetitor))]
	public class ScheduleMessageMatch
	{
		[DataMember(Name = "matchId")]
		public int MatchId { get; set; }
		
		[DataMember(Name = "matchNumber")]
		public int MatchNumber { get; set; }
		
		[DataMember(Name = "matchTime")]
		public string MatchTime { get; set; }
		
		[DataMember(Name = "matchTimeUTC")]
		public string MatchTimeUtc { get; set; }
		
		[DataMember(Name = "matchType")]
		public MatchType MatchType { get; set; }

		[DataMember(Name = "matchStatus")]
		public ScheduleMessageMatchStatus MatchStatus { get; set; }

		[DataMember(Name = "matchName")]
		public string MatchName { get; set; }
		
		[DataMember(Name = "poolNumber")]
		public int PoolNumber { get; set; }
		
		[DataMember(Name = "phaseName")]
		public string PhaseName { get; set; }
		
		[DataMember(Name = "roundNumber")]
		public string RoundNumber { get; set; }
		
		[DataMember(Name = "roundDescription")]
		public string RoundDescription { get; set; }
		
		[DataMember(Name = "venueId")]
		public int VenueId { get; set; }
		
		[DataMember(Name = "venueName")]
		public string VenueName { get; set; }
		
		[DataMember(Name = "competitors")]
		public ScheduleMessageCompetitor[] Competitors { get; set; }

		/// <summary>
		/// Competitors starts as an empty array rather than null, so it can be enumerated before
		/// any competitor is added.
		/// </summary>
		public ScheduleMessageMatch()
		{
			this.MatchTime = string.Empty;
			this.MatchTimeUtc = string.Empty;
			this.MatchType = MatchType.Unspecified;
			this.MatchStatus = ScheduleMessageMatchStatus.Unspecified;
			this.MatchName = string.Empty;
			this.PhaseName = string.Empty;
			this.RoundNumber = string.Empty;
			this.RoundDescription = string.Empty;
			this.VenueName = string.Empty;
			this.Competitors = new ScheduleMessageCompetitor[0];
		}

		public ScheduleMessageMatch Clone()
		{
			var clone = (ScheduleMessageMatch)this.MemberwiseClone();
			// Without this line both matches would point at the same array. Here it is replaced by
			// new competitor copies in the same order: a match with two competitors yields a new
			// two-element array of new objects. A null array becomes an empty one. Every element
			// must be non-null, because Clone is called on each.
			clone.Competitors = this.Competitors?.Select(c => c.Clone()).ToArray() ?? new ScheduleMessageCompetitor[0];
			return clone;
		}
	}
}

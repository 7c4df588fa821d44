using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
	/// <summary>
	/// Represents a team
	/// </summary>
	[DataContract]
	public class Team
	{
		/// <summary>
		/// A unique team number as allocated by the system
		/// </summary>
		[DataMember(Name = "teamNumber")]
		public int TeamNumber { get; set; }

		/// <summary>
		/// Team details
		/// </summary>
		[DataMember(Name = "details")]
		public Details Details { get; set; }

		/// <summary>
		/// Team competition Statistics.
		/// </summary>
		[DataMember(Name = "competitionStatistics")]
		public CompetitionStatistics CompetitionStatistics { get; set; }

		/// <summary>
		/// Team players
		/// </summary>
		[DataMember(Name = "players")]
		public Player[] Players { get; set; }

		/// <summary>
		/// Team staff
		/// </summary>
		[DataMember(Name = "staff")]
		public Staff[] Staff { get; set; }
	}

	/// <summary>
	/// Represents a collection of teams
	/// </summary>
	[DataContract]
	public class Teams
	{
		/// <summary>
		/// Teams as a collection of <see cref="Team"/>
		/// </summary>
		[DataMember(Name = "teams")]
		public Team[] TeamsCollection { get; set; }
	}

	/// <summary>
	/// Per-team timeout allowances; which counters apply depends on TimeoutsStyle, and
	/// TimeoutsAllowed lists the permitted timeout kinds.
	/// </summary>
	[DataContract]
	public class Timeouts
	{
		/// <summary>
		/// Timeouts style
		/// </summary>
		[DataMember(Name = "timeoutsStyle")]
		public TimeoutsStyle? TimeoutsStyle { get; set; }

		/// <summary>
		/// Timeouts which are allowed in period 1
		/// </summary>
		[DataMember(Name = "timeoutsPeriod1")]
		public int TimeoutsPeriod1 { get; set; }

		/// <summary>
		/// Timeouts which are allowed in period 2
		/// </summary>
		[DataMember(Name = "timeoutsPeriod2")]
		public int TimeoutsPeriod2 { get; set; }

		/// <summary>
		/// Timeouts which are allowed in period 3
		/// </summary>
		[DataMember(Name = "timeoutsPeriod3")]
		public int TimeoutsPeriod3 { get; set; }

		/// <summary>
		/// Timeouts which are allowed in period 4
		/// </summary>
		[DataMember(Name = "timeoutsPeriod4")]
		public int TimeoutsPeriod4 { get; set; }
		
		/// <summary>
		/// Timeouts which are allowed in half 1
		/// </summary>
		[DataMember(Name = "timeoutsHalf1")]
		public int TimeoutsHalf1 { get; set; }

		/// <summary>
		/// Timeouts which are allowed in half 2
		/// </summary>
		[DataMember(Name = "timeoutsHalf2")]
		public int TimeoutsHalf2 { get; set; }
		
		/// <summary>
		/// Timeouts which are allowed in extra time
		/// </summary>
		[DataMember(Name = "timeoutsExtraTime")]
		public int TimeoutsExtraTime { get; set; }
		
		/// <summary>
		/// Which time outs are allowed, also see possible <see cref="DataWarehouse.LiveStream.DataContracts.ActionSubtype"/>.
		/// A comma separated string
		/// </summary>
		[DataMember(Name = "timeoutsAllowed")]
		public string TimeoutsAllowed { get; set; }

		/// <summary>
		/// Returns an enumerable of allowed time out types
		/// </summary>
		/// <returns></returns>
		public IEnumerable<DataWarehouse.LiveStream.DataContracts.ActionSubtype> GetAllowedTimeoutTypes()
		{
			// Null, empty or whitespace-only input yields an empty sequence rather than throwing.
			if (string.IsNullOrWhiteSpace(TimeoutsAllowed))
			{
				yield break;
			}

			// RemoveEmptyEntries drops blanks from doubled or trailing commas, e.g. "A,,B," gives
			// two tokens. Tokens are not trimmed, so a space after a comma reaches TryParse as
			// part of the token.
			var tokens = TimeoutsAllowed.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (var token in tokens)
			{
				// Parsing ignores case, and unknown names are skipped silently, so one bad token
				// never discards the rest. Duplicates are yielded as often as they appear.
				if (System.Enum.TryParse(token, true, out DataWarehouse.LiveStream.DataContracts.ActionSubtype timeoutType))
				{
					// The sequence is lazy; TimeoutsAllowed is read when enumeration starts, not
					// when the method is called.
					yield return timeoutType;
				}
			}
		}
	}
}

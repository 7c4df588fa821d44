using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2
{
	[DataContract]
	public class Match
	{
		/// <summary>
		/// The name of the match.
		/// </summary>
		[DataMember(Name = "name")]
		public string? Name { get; set; }

		/// <summary>
		/// The number of the match.
		/// </summary>
		[DataMember(Name = "number")]
		public int? Number { get; set; }

		/// <summary>
		/// The scheduled start time of the match in a local timezone.
		/// </summary>
		[DataMember(Name = "scheduledTime")]
		public DateTime? ScheduledTime { get; set; }

		/// <summary>
		/// The scheduled start time of the match in UTC.
		/// </summary>
		[DataMember(Name = "scheduledTimeUtc")]
		public DateTime? ScheduledTimeUtc { get; set; }

		/// <summary>
		/// Match at Neutral venue.
		/// </summary>
		[DataMember(Name = "atNeutralVenue")]
		public bool? AtNeutralVenue { get; set; }

		/// <summary>
		/// Match in conference.
		/// </summary>
		[DataMember(Name = "inConference")]
		public bool? InConference { get; set; }

		/// <summary>
		/// Copied from V1 unchanged and may be null.
		/// </summary>
		[DataMember(Name = "phaseName")]
		public string? PhaseName { get; set; }

        /// <summary>
        /// Defaults to an empty Id when none is stored.
        /// </summary>
        [DataMember(Name = "id")]
        public Id Id { get; set; } = new();
	}
}

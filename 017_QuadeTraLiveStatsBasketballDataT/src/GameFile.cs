/*
 * Describes one game as a data contract: fixture and game identifiers, competition, team names and
 * codes, schedule and update times, match mode and finish, print settings and the full event list.
 * Only members marked DataMember are read and written, each under the lowercase name given in its
 * attribute.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    [DataContract]
    public sealed class GameFile
    {
        /// <summary>
        /// Excluded from the serialized members, so it is never read from or written into the body.
        /// </summary>
        [IgnoreDataMember] public GameFileHeader Header { get; set; }

        /// <summary>
        /// Marked required, so deserialization fails when fixtureId is missing from the input.
        /// </summary>
        [DataMember(Name = "fixtureId", IsRequired = true)]
        public string FixtureId { get; set; }

        [DataMember(Name = "gameId")]
        public string GameId { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }

        [DataMember(Name = "scheduledDate")]
        public DateTime? ScheduledDateUtc { get; set; }

        [DataMember(Name = "team1Name")]
        public string Team1Name { get; set; }

        [DataMember(Name = "team1Code")]
        public string Team1Code { get; set; }

        [DataMember(Name = "team2Name")]
        public string Team2Name { get; set; }

        [DataMember(Name = "team2Code")]
        public string Team2Code { get; set; }

        /// <summary>
        /// Not nullable: an absent lastUpdatedOn leaves DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "lastUpdatedOn")]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember(Name = "mode")]
        public MatchStateDto Mode { get; set; }

        [DataMember(Name = "dwhData")]
        public string DwhData { get; set; }

        [DataMember(Name = "setupDataVersion")]
        public string SetupDataVersion { get; set; }
        
        [DataMember(Name = "printSettings")] 
        public FixturePrintAndReportSettings PrintSettings { get; set; }

        [DataMember(Name = "events")]
        public Event[] Events { get; set; }

        /// <summary>
        /// Nullable, so an absent gameKind or matchFinish stays null rather than taking a default
        /// value.
        /// </summary>
        [DataMember(Name = "gameKind")]
        public GameKind? GameKind { get; set; }

        [DataMember(Name = "matchFinish")]
        public FinishStateDto? MatchFinish { get; set; }
    }
}

/*
 * Row describing one locally held game, keyed by fixture id. It holds the game id, competition,
 * schedule, team names and codes, mode as an int, remote flag and setup data string.
 */
using SQLite;
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    class LocalGame
    {
        [PrimaryKey]
        public string FixtureId { get; set; }
        public string GameId { get; set; }
        public string CompetitionName { get; set; }
        public DateTime ScheduledDate { get; set; }
        public string Team1Name { get; set; }
        public string Team1Code { get; set; }
        public string Team2Name { get; set; }
        public string Team2Code { get; set; }
        public DateTime LastUpdatedOn { get; set; }
        public int Mode { get; set; }
        public bool IsRemoteGame { get; set; }
        /// <summary>
        /// This column, UiNamesFormat and ArchivedTime are nullable and can stay null, unlike the
        /// other DateTime columns.
        /// </summary>
        public DateTime? RemoteGameFileLastModificationTimeStampUtc { get; set; }
        public string SetupData { get; set; }

        public int? UiNamesFormat { get; set; }

        public DateTime? ArchivedTime { get; set; }
    }
}

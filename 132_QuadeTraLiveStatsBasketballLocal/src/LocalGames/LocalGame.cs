/*
 * Describes one locally stored game: fixture and game ids, competition, teams, schedule, match
 * state, remote-file details, setup data and name format.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames
{
    public class LocalGame
    {
        public string FixtureId { get; set; }

        public string GameId { get; set; }

        public string CompetitionName { get; set; }

        public DateTime ScheduledDate { get; set; }

        public string Team1Name { get; set; }

        public string Team1Code { get; set; }

        public string Team2Name { get; set; }

        public string Team2Code { get; set; }

        public DateTime LastUpdatedOn { get; set; }

        public MatchStateDto Mode { get; set; }

        public bool IsRemoteGame { get; set; }

        /// <summary>
        /// Nullable, so a game without a known remote file timestamp can hold no value.
        /// </summary>
        public DateTime? RemoteGameFileLastModificationTimeStampUtc { get; set; }

        public string SetupData { get; set; }
        public NamesFormat UiNamesFormat { get; set; }
        public DateTime? ArchivedTime { get; set; }
        /// <summary>
        /// Derived, not stored separately: setting ArchivedTime to any value archives the game, and
        /// setting it back to null un-archives it.
        /// </summary>
        public bool IsArchived => this.ArchivedTime.HasValue;
    }
}

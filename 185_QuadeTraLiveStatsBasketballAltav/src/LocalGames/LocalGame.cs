/*
 * Metadata for a locally kept game: fixture and game ids, competition, scheduled date, both teams'
 * names and codes, last update time, match state, a remote flag with an optional lock key, a setup
 * data string and the UI name format.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames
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

        public Guid? RemoteGameLockKey { get; set; }

        public string SetupData { get; set; }

        public NamesFormat UiNamesFormat { get; set; }
    }
}

/*
 * SQLite row caching one game per fixture id, with teams, competition, schedule, mode, remote-game
 * lock and setup data text.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite.Data
{
	using SQLite;
	using System;

	internal class LocalGame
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
		/// Nullable, so a row can exist without a lock key.
		/// </summary>
		public Guid? RemoteGameLockKey { get; set; }

		public string SetupData { get; set; }

		/// <summary>
		/// Nullable, so a stored format of zero differs from none stored.
		/// </summary>
		public int? UiNamesFormat { get; set; }
	}
}

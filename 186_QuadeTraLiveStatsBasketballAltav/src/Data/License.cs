/*
 * SQLite row describing a license, keyed by LocalId rather than LicenseKey, with raw license data
 * and last UTC update time.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite.Data
{
	using SQLite;
	using System;

	internal class License
	{
		public string LicenseKey { get; set; }

		public string Name { get; set; }

		public bool IsPersonal { get; set; }

		public bool IsTesting { get; set; }

		[PrimaryKey]
		public string LocalId { get; set; }

		public string LicenseData { get; set; }

		public DateTime LastTimeUpdatedUtc { get; set; }
	}
}

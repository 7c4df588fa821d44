/*
 * Per-fixture SQLite row holding the id of the last acknowledged message.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite.Data
{
	using SQLite;

	internal class FixturePublishStatus
	{
		[PrimaryKey]
		public string FixtureId { get; set; }

		public int LastAcknowlegedMessageId { get; set; }
	}
}

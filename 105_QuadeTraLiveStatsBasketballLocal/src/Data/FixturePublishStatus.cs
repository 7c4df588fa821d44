/*
 * Per-fixture row recording the last acknowledged message id, one row per fixture.
 */
using SQLite;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    class FixturePublishStatus
    {
        [PrimaryKey]
        public string FixtureId { get; set; }
        public int LastAcknowlegedMessageId { get; set; }
    }
}

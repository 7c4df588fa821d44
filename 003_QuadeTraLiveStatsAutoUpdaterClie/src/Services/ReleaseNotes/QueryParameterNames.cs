/*
 * Query-string keys shared by the version range queries for release-notes requests.
 */
namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
    public static class QueryParameterNames
    {
        public const string FromVersion = "fromVersion";
        public const string ToVersion = "toVersion";
        public const string Limit = "limit";
    }
}

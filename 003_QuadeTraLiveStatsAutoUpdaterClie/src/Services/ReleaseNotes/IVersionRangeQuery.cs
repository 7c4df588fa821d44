/*
 * Contract for turning a release-notes version range into query-string key/value pairs.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
    public interface IVersionRangeQuery
    {
        KeyValuePair<string, string>[] ToQueryParams();
    }
}

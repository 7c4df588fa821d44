using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
    /// <summary>
    /// Query for notes from fromVersion onward, optionally capped by limit.
    /// </summary>
    public class FromVersionRangeQuery : IVersionRangeQuery
    {
        private readonly Version fromVersion;
        private readonly int? limit;

        public FromVersionRangeQuery(Version fromVersion)
        {
            this.fromVersion = fromVersion;
        }

        public FromVersionRangeQuery(Version fromVersion, int limit) : this(fromVersion)
        {
            this.limit = limit;
        }

        public KeyValuePair<string, string>[] ToQueryParams()
        {
            return EnumerateQueryParams().ToArray();
        }

        private IEnumerable<KeyValuePair<string, string>> EnumerateQueryParams()
        {
            // fromVersion must be non-null. Example: 1.2.0 with limit 5 yields fromVersion=1.2.0
            // and limit=5. Without a limit only fromVersion is sent.
            yield return new KeyValuePair<string, string>(QueryParameterNames.FromVersion, fromVersion.ToString());

            if (limit != null)
            {
                yield return new KeyValuePair<string, string>(QueryParameterNames.Limit, limit.Value.ToString());
            }
        }
    }
}

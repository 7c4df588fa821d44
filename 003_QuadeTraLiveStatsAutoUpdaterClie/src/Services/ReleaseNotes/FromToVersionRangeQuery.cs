using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
    public class FromToVersionRangeQuery : IVersionRangeQuery
    {
        private readonly Version fromVersion;
        private readonly Version toVersion;
        private readonly int? limit;

        public FromToVersionRangeQuery(Version fromVersion, Version toVersion)
        {
            this.fromVersion = fromVersion;
            this.toVersion = toVersion;
        }

        public FromToVersionRangeQuery(Version fromVersion, Version toVersion, int limit) : this(fromVersion, toVersion)
        {
            this.limit = limit;
        }

        public KeyValuePair<string, string>[] ToQueryParams()
        {
            return EnumerateQueryParams().ToArray();
        }

        private IEnumerable<KeyValuePair<string, string>> EnumerateQueryParams()
        {
            yield return new KeyValuePair<string, string>(QueryParameterNames.FromVersion, fromVersion.ToString());
            yield return new KeyValuePair<string, string>(QueryParameterNames.ToVersion, toVersion.ToString());

            // Only the unset case is skipped, so a limit of 0 is still sent.
            if (limit != null)
            {
                yield return new KeyValuePair<string, string>(QueryParameterNames.Limit, limit.Value.ToString());
            }
        }
    }
}
